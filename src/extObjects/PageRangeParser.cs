/*
 * Turns page lists such as "1,3-5" into a sorted list of numbers with no repeats. It throws
 * InvalidOperationException for empty input, a non-numeric part, a range without exactly two ends,
 * or a reversed range. For example, "5,1-3,2" gives 5,1,2,3,2, which is sorted to 1,2,2,3,5 and
 * returned as 1,2,3,5.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace extObjects
{
    public class PageRangeParser
    {
        public List<int> parsePageNumbers(string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                throw new InvalidOperationException("Input string is empty.");
            }

            // Parts are not trimmed, but int.TryParse accepts leading and trailing spaces, so "1,
            // 3" parses.
            string[] pageStrings = input.Split(',');
            List<int> pageNumbers = new List<int>();

            foreach (string pageString in pageStrings)
            {
                // Any part with a hyphen is a range, so "-2" splits into "" and "2" and throws on
                // the empty start.
                if (pageString.Contains("-"))
                {
                    parsePageRange(pageNumbers, pageString);
                }
                else
                {
                    pageNumbers.Add(parsePageNumber(pageString));
                }
            }

            pageNumbers.Sort();
            return pageNumbers.Distinct().ToList();
        }

        private int parsePageNumber(string pageString)
        {
            int pageNumber;
            if (!int.TryParse(pageString, out pageNumber))
            {
                throw new InvalidOperationException(string.Format("Page number '{0}' is not valid.", pageString));
            }
            return pageNumber;
        }

        private void parsePageRange(List<int> pageNumbers, string pageNo)
        {
            string[] parts = pageNo.Split('-');
            if (parts.Length != 2)
            {
                throw new InvalidOperationException(string.Format("Page range '{0}' is not valid.", pageNo));
            }
            int pageNumberStart = parsePageNumber(parts[0]);
            int pageNumberEnd = parsePageNumber(parts[1]);
            if (pageNumberStart > pageNumberEnd)
            {
                throw new InvalidOperationException(string.Format("Page number {0} is greater than page number {1} in page range '{2}'",
                                                pageNumberStart, pageNumberEnd, pageNo));
            }
            // The count is end − start + 1, so "3-5" yields Range(3, 3), which gives 3, 4 and 5,
            // and "4-4" yields just 4.
            pageNumbers.AddRange(Enumerable.Range(pageNumberStart, pageNumberEnd - pageNumberStart + 1));
        }
    }
}
