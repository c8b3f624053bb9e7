using System;
using System.Collections.Generic;

namespace Polibsharp
{
    public static class common
    {
        public static System.Collections.Generic.List<int> AllIndexesOf(this string str, string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                throw new ArgumentException("the string to find may not be empty", "value");
            }
            System.Collections.Generic.List<int> nums = new System.Collections.Generic.List<int>();
            int num = 0;
            System.Collections.Generic.List<int> nums1;
            while (true)
            {
                num = str.IndexOf(value, num);
                if (num == -1)
                {
                    nums1 = nums;
                    break;
                }
                else
                {
                    nums.Add(num);
                    num += value.Length;
                }
            }
            return nums1;
        }
    }
}
