/*
 * Keeps a sliding window of the most recently added doubles, dropping the oldest once the capacity
 * is reached, and answers exact-equality membership checks against that window.
 */
using System;
using System.Collections.Generic;

namespace BBoost.Tools
{
    public class OldValuesComparer
    {
        List<double> list = new List<double>();
        public int MaxNumberOfValues
        {
            get;
            set;
        } = 1;
        public OldValuesComparer(int maxNumberOfValues)
        {
            // An argument of 1 or less keeps the default capacity of 1; for example 0 or -3 leave
            // 1, while 5 sets 5.
            if (maxNumberOfValues > MaxNumberOfValues)
            {
                MaxNumberOfValues = maxNumberOfValues;
            }
        }
        public void Add(double value)
        {
            if (list.Count >= MaxNumberOfValues)
            {
                list.RemoveAt(0);
            }
            list.Add(value);
        }
        public bool Contains(double value)
        {
            return list.Contains(value);
        }
    }
}
