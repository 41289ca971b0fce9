using System;
using System.Text.RegularExpressions;

namespace Melbevik.Core.Model
{
    /// <summary>
    /// Text sent to us as a representation of the sending organization.
    /// </summary>
    public class Originator
    {
        /// <summary>
        /// The maximum length of a numeric SMS originator.
        /// </summary>
        public static readonly int MAX_NUMERIC_LENGTH = 15;

        /// <summary>
        /// The maximum length of an alphanumeric SMS originator.
        /// </summary>
        public static readonly int MAX_ALPHA_LENGTH = 11;

        /// <summary>
        /// The regex used to filter out SMS originators
        /// containing only numeric characters.
        /// </summary>
        private const string NUMERIC_MATCH_REGEX = @"^[+]?[\d]+$";

        /// <summary>
        /// The regex used to filter out SMS originators
        /// containing alpha-numeric characters.
        /// </summary>
        private const string ALPHA_MATCH_REGEX = @"^[ .A-Za-z\d]+$";

        private string text;

        /// <summary>
        /// Text of the originator.
        /// </summary>
        public string Text {
            set { text = value; }
            get { return text; }
        }

        /// <summary>
        /// Initializes the <see cref="Text"/> property with the specified <paramref name="text"/>.
        /// </summary>
        public Originator(string text) {
            Text = text;
        }

        /// <summary>
        /// Validates the SMS sender text. The rules are:
        ///   1. Must have Length.
        ///   2. Up 15 Numeric OR
        ///   3. Up to 11 Alphanumeric.
        /// After the regex match, throws an exception if
        /// the presented <paramref name="text"/> doesn't
        /// satisfy the rules. The exceptions are instances
        /// of <see cref="System.ApplicationException"/>.
        /// </summary>
        public static void Validate(string text) {
            text = text.Trim(); // Un-padded.
            bool valid = false;
            // text is 15 max Numeric or 11 max Alphanumeric.

            if (text.Length == 0)
                throw new OriginatorZeroLengthException();

            // Is Numeric
            Match match = Regex.Match(text, NUMERIC_MATCH_REGEX);
            if (match.Success) {
                // Up to 15 Numbers.
                if (text.Length <= MAX_NUMERIC_LENGTH)
                    valid = true;
                else throw new OriginatorMaxLengthNumericException();
            }
            else { // Is Alphanumeric.
                match = Regex.Match(text, ALPHA_MATCH_REGEX);
                if (match.Success) {
                    // Mix of up to 11 Alphanumerics.
                    if (text.Length <= MAX_ALPHA_LENGTH)
                        valid = true;
                    else throw new OriginatorMaxLengthAlphanumericException();
                }
            }

            // ... else invalid:
            if (!valid) throw new InvalidOriginatorException();
        }
    }

    /// <summary>
    /// Raised when a <see cref="Originator"/> is invalid.
    /// </summary>
    public class InvalidOriginatorException : ApplicationException
    {
        private static readonly string Msg = "The sender ('From') text contains disallowed characters.\n\nThe sender text may only contain:\n\n(a) numbers;\n\n(b) a mix of numbers, upper or lower case letters, spaces and periods.";

        public InvalidOriginatorException() : base(Msg) { }

        public InvalidOriginatorException(string Msg) : base(Msg) { }
    }

    /// <summary>
    /// Raised when the <see cref="Originator"/> presented is zero length.
    /// </summary>
    public class OriginatorZeroLengthException : InvalidOriginatorException
    {
        private const string Msg = "The sender ('From') length cannot be zero.";
        public OriginatorZeroLengthException() : base(Msg) { }
    }

    /// <summary>
    /// Raised when the <see cref="Originator"/> presented is numeric
    /// but is greater than 15 characters.
    /// </summary>
    public class OriginatorMaxLengthNumericException : InvalidOriginatorException
    {
        private static readonly string Msg =
            "The sender ('From') length cannot be greater than "
            + Originator.MAX_NUMERIC_LENGTH
            + " characters if the sender text contains only numbers.";

        public OriginatorMaxLengthNumericException() : base(Msg) { }
    }

    /// <summary>
    /// Raised when the <see cref="Originator"/> presented is alphanumeric
    /// but is greater than 11 characters.
    /// </summary>
    public class OriginatorMaxLengthAlphanumericException : InvalidOriginatorException
    {
        private static readonly string Msg =
            "The sender ('From') length cannot be greater than "
            + Originator.MAX_ALPHA_LENGTH
            + " characters if the sender text contains a mix of numbers and letters.";

        public OriginatorMaxLengthAlphanumericException() : base(Msg) { }
    }
}
