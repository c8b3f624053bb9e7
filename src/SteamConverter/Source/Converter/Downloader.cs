/*
 * Downloads a URL to a local file with WebClient and prints any failure to the console instead of
 * throwing, so callers continue.
 */
using System;
using System.Net;

namespace SteamConverter.Source.Converter
{
    class Downloader
    {
        public static void Download(string downloadLink, string filePath)
        {
            try
            {
                WebClient webClient = new WebClient();
                webClient.DownloadFile(downloadLink, filePath);
            }
            catch (Exception e)
            {
                System.Console.WriteLine("Converter.Downloader.Download()->" + e.Message);
            }
        }
    }
}
