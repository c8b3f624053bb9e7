using System.Windows.Forms;

namespace SteamConverter.Source.Windows
{
    public class MainWindow : System.Windows.Forms.Form
    {
        /// <summary>
        /// Требуется переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Resources.ResourceManager LocRM;

        private System.Windows.Forms.Button button_install;
        private System.Windows.Forms.Button button_uninstall;
        private System.ComponentModel.BackgroundWorker backgroundWorker_Install;
        private System.ComponentModel.BackgroundWorker backgroundWorker_Uninstall;
        private System.Windows.Forms.Button button_browse;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private System.Windows.Forms.Label label_status;
        private System.Windows.Forms.Label label_dir_steam_val;
        private System.Windows.Forms.ComboBox combo_lang;
        private System.Windows.Forms.Label label_dir_steam;
        private System.Windows.Forms.Label label_langtoreplace;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem brametorcomToolStripMenuItem;

        public MainWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Обязательный метод для поддержки конструктора - не изменяйте
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainWindow));
            this.button_install = new System.Windows.Forms.Button();
            this.button_uninstall = new System.Windows.Forms.Button();
            this.backgroundWorker_Install = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker_Uninstall = new System.ComponentModel.BackgroundWorker();
            this.button_browse = new System.Windows.Forms.Button();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.label_status = new System.Windows.Forms.Label();
            this.label_dir_steam_val = new System.Windows.Forms.Label();
            this.combo_lang = new System.Windows.Forms.ComboBox();
            this.label_dir_steam = new System.Windows.Forms.Label();
            this.label_langtoreplace = new System.Windows.Forms.Label();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.brametorcomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // button_install
            // 
            this.button_install.Location = new System.Drawing.Point(30, 137);
            this.button_install.Name = "button_install";
            this.button_install.Size = new System.Drawing.Size(136, 54);
            this.button_install.TabIndex = 0;
            this.button_install.Text = "Install";
            this.button_install.UseVisualStyleBackColor = true;
            this.button_install.Click += new System.EventHandler(this.button_install_Click);
            // 
            // button_uninstall
            // 
            this.button_uninstall.Location = new System.Drawing.Point(380, 137);
            this.button_uninstall.Name = "button_uninstall";
            this.button_uninstall.Size = new System.Drawing.Size(136, 54);
            this.button_uninstall.TabIndex = 1;
            this.button_uninstall.Text = "Uninstall";
            this.button_uninstall.UseVisualStyleBackColor = true;
            this.button_uninstall.Click += new System.EventHandler(this.button_uninstall_Click);
            // 
            // backgroundWorker_Install
            // 
            this.backgroundWorker_Install.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_Install_DoWork);
            this.backgroundWorker_Install.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
            // 
            // backgroundWorker_Uninstall
            // 
            this.backgroundWorker_Uninstall.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_Uninstall_DoWork);
            this.backgroundWorker_Uninstall.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
            // 
            // button_browse
            // 
            this.button_browse.Location = new System.Drawing.Point(380, 31);
            this.button_browse.Name = "button_browse";
            this.button_browse.Size = new System.Drawing.Size(136, 34);
            this.button_browse.TabIndex = 2;
            this.button_browse.Text = "Browse";
            this.button_browse.UseVisualStyleBackColor = true;
            this.button_browse.Click += new System.EventHandler(this.button_browse_Click);
            // 
            // label_status
            // 
            this.label_status.AutoSize = true;
            this.label_status.Location = new System.Drawing.Point(27, 213);
            this.label_status.Name = "label_status";
            this.label_status.Size = new System.Drawing.Size(128, 17);
            this.label_status.TabIndex = 3;
            this.label_status.Text = "===============";
            // 
            // label_dir_steam_val
            // 
            this.label_dir_steam_val.AutoSize = true;
            this.label_dir_steam_val.Location = new System.Drawing.Point(174, 40);
            this.label_dir_steam_val.Name = "label_dir_steam_val";
            this.label_dir_steam_val.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label_dir_steam_val.Size = new System.Drawing.Size(80, 17);
            this.label_dir_steam_val.TabIndex = 4;
            this.label_dir_steam_val.Text = "=========";
            // 
            // combo_lang
            // 
            this.combo_lang.FormattingEnabled = true;
            this.combo_lang.Items.AddRange(new object[] {
            "brazilian",
            "bulgarian",
            "czech",
            "danish",
            "dutch",
            "finnish",
            "french",
            "german",
            "greek",
            "hungarian",
            "italian",
            "japanese",
            "korean",
            "koreana",
            "norwegian",
            "polish",
            "portuguese",
            "romanian",
            "russian",
            "schinese",
            "spanish",
            "swedish",
            "tchinese",
            "thai",
            "turkish",
            "ukrainian"});
            this.combo_lang.Location = new System.Drawing.Point(177, 91);
            this.combo_lang.Name = "combo_lang";
            this.combo_lang.Size = new System.Drawing.Size(121, 24);
            this.combo_lang.TabIndex = 5;
            this.combo_lang.SelectedIndexChanged += new System.EventHandler(this.combo_lang_SelectedIndexChanged);
            // 
            // label_dir_steam
            // 
            this.label_dir_steam.AutoSize = true;
            this.label_dir_steam.Location = new System.Drawing.Point(27, 40);
            this.label_dir_steam.Name = "label_dir_steam";
            this.label_dir_steam.Size = new System.Drawing.Size(111, 17);
            this.label_dir_steam.TabIndex = 6;
            this.label_dir_steam.Text = "Steam directory:";
            // 
            // label_langtoreplace
            // 
            this.label_langtoreplace.AutoSize = true;
            this.label_langtoreplace.Location = new System.Drawing.Point(27, 94);
            this.label_langtoreplace.Name = "label_langtoreplace";
            this.label_langtoreplace.Size = new System.Drawing.Size(143, 17);
            this.label_langtoreplace.TabIndex = 7;
            this.label_langtoreplace.Text = "Language to replace:";
            // 
            // menuStrip1
            // 
            this.menuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.brametorcomToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(550, 28);
            this.menuStrip1.TabIndex = 8;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // brametorcomToolStripMenuItem
            // 
            this.brametorcomToolStripMenuItem.Name = "brametorcomToolStripMenuItem";
            this.brametorcomToolStripMenuItem.Size = new System.Drawing.Size(148, 24);
            this.brametorcomToolStripMenuItem.Text = "converter-site.example";
            this.brametorcomToolStripMenuItem.Click += new System.EventHandler(this.brametorcomToolStripMenuItem_Click);
            // 
            // MainWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(550, 251);
            this.Controls.Add(this.label_langtoreplace);
            this.Controls.Add(this.label_dir_steam);
            this.Controls.Add(this.combo_lang);
            this.Controls.Add(this.label_dir_steam_val);
            this.Controls.Add(this.label_status);
            this.Controls.Add(this.button_browse);
            this.Controls.Add(this.button_uninstall);
            this.Controls.Add(this.button_install);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainWindow";
            this.Text = "Steam Converter";
            this.Load += new System.EventHandler(this.MainWindow_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void MainWindow_Load(object sender, System.EventArgs e)
        {

            label_status.Text = "";
            LoadL10n();
            combo_lang.SelectedIndex = 18;
            RefreshSteam(Common.SettingsStorage.dir_steam);
        }

        void LoadL10n()
        {
            LocRM = new System.Resources.ResourceManager("SteamConverter." 
                + "Source.Languages.be", System.Reflection.Assembly.GetExecutingAssembly());
            label_langtoreplace.Text = LocRM.GetString("label_langtoreplace");
            label_dir_steam.Text = LocRM.GetString("label_dir_steam");
            button_install.Text = LocRM.GetString("button_install");
            button_uninstall.Text = LocRM.GetString("button_uninstall");
            button_browse.Text = LocRM.GetString("button_browse");
        }

        void RefreshSteam(string path)
        {
            if (Common.Steam.CheckSteam(path))
            {
                button_install.Enabled = true;
                button_uninstall.Enabled = true;
                label_dir_steam_val.Text = path;
                Common.SettingsStorage.dir_steam = path;
            }
            else
            {
                button_install.Enabled = false;
                button_uninstall.Enabled = false;
                Common.SettingsStorage.dir_steam = null;
                label_dir_steam_val.Text = LocRM.GetString("steam_notfound");
            }
        }

        private void button_browse_Click(object sender, System.EventArgs e)
        {
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                RefreshSteam(folderBrowserDialog.SelectedPath);
            }
        }

        #endregion

        private void button_install_Click(object sender, System.EventArgs e)
        {
            button_install.Enabled = false;
            button_uninstall.Enabled = false;
            
            backgroundWorker_Install.RunWorkerAsync();
        }

        private void button_uninstall_Click(object sender, System.EventArgs e)
        {
            button_install.Enabled = false;
            button_uninstall.Enabled = false;

            backgroundWorker_Uninstall.RunWorkerAsync();
        }

        private void backgroundWorker_Install_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            string dir_temp = Common.Platform.GetTemporaryDirectory();
            label_status.BeginInvoke(new MethodInvoker(() => 
            {
                label_status.Text = LocRM.GetString("status_downloading");
            }));
            Converter.Downloader.Download(
                      Common.SettingsStorage.download_link,
                      System.IO.Path.Combine(dir_temp + "/", "temp.zip")
                );
            label_status.BeginInvoke(new MethodInvoker(() =>
            {
                label_status.Text = LocRM.GetString("status_unpacking");
            }));
            Converter.Unpacker.UnpackAndDelete(
                      System.IO.Path.Combine(dir_temp + "/", "temp.zip"),
                      dir_temp
                );
            label_status.BeginInvoke(new MethodInvoker(() =>
            {
                label_status.Text = LocRM.GetString("status_converting");
            }));
            Converter.Converter.Po2steam(dir_temp);
            label_status.BeginInvoke(new MethodInvoker(() =>
            {
                label_status.Text = LocRM.GetString("status_patching");
            }));
            Converter.Patcher.Patch();
            label_status.BeginInvoke(new MethodInvoker(() =>
            {
                label_status.Text = LocRM.GetString("status_done");
            }));
        }

        private void backgroundWorker_Uninstall_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            label_status.BeginInvoke(new MethodInvoker(() =>
            {
                label_status.Text = LocRM.GetString("status_deleting");
            }));
            Converter.Converter.Delete();
            label_status.BeginInvoke(new MethodInvoker(() =>
            {
                label_status.Text = LocRM.GetString("status_done");
            }));
        }

        private void backgroundWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                label_status.Text = e.Error.Message;
            }
            RefreshSteam(Common.SettingsStorage.dir_steam);
        }

        private void combo_lang_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            Common.SettingsStorage.lang_targ = combo_lang.Items[combo_lang.SelectedIndex].ToString();
        }

        private void brametorcomToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("http://converter-site.example/");
            }
            catch (System.ComponentModel.Win32Exception)
            {
                // some Mono releases on Linux take the address for a file name; xdg-open hands it to the browser
                System.Diagnostics.Process.Start("xdg-open", "http://converter-site.example/");
            }
        }
    }
}
