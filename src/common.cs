/*
 * Adds a string extension that returns the start index of every non-overlapping occurrence of a
 * substring. The Steam reader uses it to count the quotes on a line.
 */
using System;
using System.Collections.Generic;

namespace Polibsharp
{
    public static class common
    {
        public static List<int> AllIndexesOf(this string str, string value)
        {
            // With an empty value the search would never advance and the loop would not end.
            if (string.IsNullOrEmpty(value))
            {
                throw new ArgumentException("the string to find may not be empty", "value");
            }
            List<int> indexes = new List<int>();
            int index = 0;
            while (true)
            {
                index = str.IndexOf(value, index);
                if (index == -1)
                {
                    break;
                }
                else
                {
                    indexes.Add(index);
                    // The search resumes after the match, so "aaa" searched for "aa" yields only
                    // [0].
                    index += value.Length;
                }
            }
            return indexes;
        }
    }
}
