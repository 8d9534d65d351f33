/*
 * Translates class and course labels between the spellings found in incoming lead data and
 * normalized codes. The class tables accept Roman, digit and mixed spellings, including forms with
 * the digit 1 in place of I, and reduce them to a number from 7 to 13 or to a Roman label; 13 and
 * "XIIth Passout" stand for having passed XII. Course names map to three-letter school codes and
 * back, and StreamForDorvefen maps a course name to an exam stream. All methods are static and
 * stateless. Unmatched input yields an empty string, except in StreamForDorvefen.
 */
using System;

namespace IxriDor.Util
{
    public class ClassCourseMapping
    {
        
        /// <summary>
        /// Maps a class label to its number as a string. A "Pass" label counts as the next class,
        /// so "XI Pass" gives "12", "X Pass" gives "11", and passing XII gives "13". Matching is
        /// exact and case-sensitive, so "xiith" or a label with a trailing space falls through and
        /// returns "".
        /// </summary>
        private static string RomanToNumeric(string sourceVal)
        {
            string desVal = "";
            if (String.IsNullOrEmpty(sourceVal))
            {
                return "";
            }
            string desValRoman = "";
            switch (sourceVal)
            {
                case "XIIth Pass":
                case "XII Pass":
                case "X11 Pass":
                case "12th Pass":
                    desValRoman = "XIIth Passout";
                    desVal = "13";
                    break;
                case "XIIth":
                case "X11th":
                case "XII Studying":
                case "XIIth Studying":
                case "XI Pass":
                case "12th":
                    desValRoman = "XII";
                    desVal = "12";
                    break;
                case "XIth":
                case "X1th":
                case "XI Studying":
                case "X Pass":
                case "11th":
                    desValRoman = "XI";
                    desVal = "11";
                    break;
                case "Xth Studying":
                case "Xth":
                case "X":
                case "10th":
                    desValRoman = "X";
                    desVal = "10";
                    break;
                case "IXth":
                case "1Xth":
                case "IXth Studying":
                case "9th":
                    desValRoman = "IX";
                    desVal = "9";
                    break;
                case "VIIIth":
                case "V111th":
                case "VIIIth Studying":
                case "8th":
                    desValRoman = "VIII";
                    desVal = "8";
                    break;
                case "VIIth":
                case "V11th":
                case "VIIth Studying":
                case "7th":
                    desValRoman = "VII";
                    desVal = "7";
                    break;
            }

            return desVal;
        }

        /// <summary>
        /// Works in the reverse direction for numbers and accepts a bare digit or a digit with "th"
        /// from 7 to 13; for example, "13" or "13th" gives "XIIth Passout". There is no explicit
        /// null check, but a switch on a null string matches no case and takes the default, so null
        /// also returns "".
        /// </summary>
        public static string NumericToRoman(string sourceVal)
        {
            string desValRoman = "";
            switch (sourceVal)
            {
                case "7":
                case "7th":
                    desValRoman = "VII";
                    break;
                case "8":
                case "8th":
                    desValRoman = "VIII";
                    break;
                case "9":
                case "9th":
                    desValRoman = "IX";
                    break;
                case "10":
                case "10th":
                    desValRoman = "X";
                    break;
                case "11":
                case "11th":
                    desValRoman = "XI";
                    break;
                case "12":
                case "12th":
                    desValRoman = "XII";
                    break;
                case "13":
                case "13th":
                    desValRoman = "XIIth Passout";
                    break;
                default:
                    desValRoman = "";
                    break;
            }
            return desValRoman;
        }
        /// <summary>
        /// Uses an exact, case-sensitive match. "Medical" gives "SOM", "Engineering" gives "SOE",
        /// and both "Foundation" and "Foundations" give "SOF". Anything else, including "medical",
        /// gives "".
        /// </summary>
        public static string CourseShort(string sourceVal)
        {
            string desVal = "";
            if (sourceVal == "Medical")
            {
                desVal = "SOM";
            }
            else if (sourceVal == "Engineering")
            {
                desVal = "SOE";
            }
            else if (sourceVal == "Foundations" || sourceVal == "Foundation")
            {
                desVal = "SOF";
            }
            return desVal;
        }

        /// <summary>
        /// Inverse of CourseShort, but a round trip is not always exact: "Foundations" becomes
        /// "SOF" and comes back as "Foundation".
        /// </summary>
        public static string CourseFull(string sourceVal)
        {
            string desVal = "";
            if (sourceVal == "SOM")
            {
                desVal = "Medical";
            }
            else if (sourceVal == "SOE")
            {
                desVal = "Engineering";
            }
            else if (sourceVal == "SOF")
            {
                desVal = "Foundation";
            }
            return desVal;
        }


        /// <summary>
        /// Uses the same input table as RomanToNumeric but returns the Roman label instead of the
        /// number. For example, "12th Pass" gives "XIIth Passout", "XII Studying" gives "XII", and
        /// "X" stays "X". Keep both tables in step when adding a spelling, or the number and the
        /// label for one input will disagree.
        /// </summary>
        public static string RomanToRoman(string sourceVal)
        {
            string desVal = "";
            if (String.IsNullOrEmpty(sourceVal))
            {
                return "";
            }
            string desValRoman = "";
            switch (sourceVal)
            {
                case "XIIth Pass":
                case "XII Pass":
                case "X11 Pass":
                case "12th Pass":
                    desValRoman = "XIIth Passout";
                    desVal = "13";
                    break;
                case "XIIth":
                case "X11th":
                case "XII Studying":
                case "XIIth Studying":
                case "XI Pass":
                case "12th":
                    desValRoman = "XII";
                    desVal = "12";
                    break;
                case "XIth":
                case "X1th":
                case "XI Studying":
                case "X Pass":
                case "11th":
                    desValRoman = "XI";
                    desVal = "11";
                    break;
                case "Xth Studying":
                case "Xth":
                case "X":
                case "10th":
                    desValRoman = "X";
                    desVal = "10";
                    break;
                case "IXth":
                case "1Xth":
                case "IXth Studying":
                case "9th":
                    desValRoman = "IX";
                    desVal = "9";
                    break;
                case "VIIIth":
                case "V111th":
                case "VIIIth Studying":
                case "8th":
                    desValRoman = "VIII";
                    desVal = "8";
                    break;
                case "VIIth":
                case "V11th":
                case "VIIth Studying":
                case "7th":
                    desValRoman = "VII";
                    desVal = "7";
                    break;
            }

            return desValRoman;
        }

        /// <summary>
        /// Maps a course name to a stream case-insensitively through ToLower. "Medical" gives
        /// "NEET", "ENGINEERING" gives "JEE", and either foundation spelling gives "Foundation".
        /// Unknown names are passed through lowercased rather than blanked, so "Commerce" returns
        /// "commerce"; null or empty input returns "".
        /// </summary>
        public static string StreamForDorvefen(string sourceVal)
        {
            string leadStream = "";
            if (!String.IsNullOrEmpty(sourceVal))
            {
                switch (sourceVal.ToLower())
                {
                    case "medical":
                        leadStream = "NEET";
                        break;
                    case "engineering":
                        leadStream = "JEE";
                        break;
                    case "foundation":
                    case "foundations":
                        leadStream = "Foundation";
                        break;
                    default:
                        leadStream = sourceVal.ToLower();
                        break;
                }
            }
            return leadStream;
        }
    }
}
