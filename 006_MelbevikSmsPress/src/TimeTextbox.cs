/*
 * A text box that holds a duration as "HH:MM" text and exposes it as a total number of minutes.
 * Key and mouse handlers keep the colon in place and check each typed digit against the candidate
 * text. A mouse click selects at least one character, so typing overwrites it. The hour limit
 * comes from MaxHoursAllowed. Prev and Next step the cursor by one position, clamped between 0 and
 * MaxLength - 1.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
    /// <summary>
    /// Time text box class which inherits from <c>TextBox</c>.
    /// </summary>
    public class TimeTextbox : TextBox
    {		
        //private fields
        private int m_validperiod = 60 * 24;

        //public fields
        public int MaxHoursAllowed = 24;

        #region public properties
        /// <summary>
        /// Reading this property re-parses the text; if the text is not exactly two numeric parts,
        /// it returns the last stored value instead.
        /// </summary>
        public int ValidityPeriod
        {
            get
            {
                string[] parts = this.Text.Split(':');
                int mHours, mMinutes;
                if (parts.Length == 2 && int.TryParse(parts[0], out mHours) && int.TryParse(parts[1], out mMinutes))
                    m_validperiod = mHours * 60 + mMinutes;
                return m_validperiod;
            }
            set
            {
                m_validperiod = value;
                // For example, 90 gives hours 1 and minutes 30, displayed as "01:30", and 1440
                // gives "24:00"; "d2" only pads to a minimum of two digits.
                int mHours = m_validperiod / 60;
                int mMinutes = m_validperiod % 60;
                this.Text = mHours.ToString("d2") + ":" + mMinutes.ToString("d2");
            }
        }
        #endregion

        #region protected methods

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Any key, backspace included, is ignored while the selection covers the colon, so the
            // separator can never be overwritten or removed this way.
            if (this.SelectedText.IndexOf(":") > -1)
            {
                e.Handled = true;
                return;
            }

            //get the cursor position
            int CURSORPOSITION = this.SelectionStart;
            int DIFFERENCE = this.SelectionLength;

            //Check for a BACKSPACE
            if (e.KeyChar == (char)8)
            {
                string s = Text;
                // At position 0, Prev returns the same index, so no character is checked and
                // backspace is left to the default handling.
                int prev = Prev(CURSORPOSITION);
                if (prev != CURSORPOSITION)
                {
                    string PREVIOUSCHAR = Text.Substring(prev, 1);
                    // Backspace is suppressed only when it would erase the colon; any other
                    // character is deleted normally.
                    if (PREVIOUSCHAR == ":")
                    {
                        e.Handled = true;
                    }
                }
                return;
            }

            //Is it a valid number - if it is not handled it
            if (IsValidChar(e.KeyChar) == false)
            {
                e.Handled = true;
                return;
            }

            // If the hours part is empty, the digit is forced into the hours; otherwise a cursor
            // sitting just before the colon at index 2 is moved past it into the minutes.
            if (this.Text.StartsWith(":"))
            {
                this.SelectionStart = 0;
            }
            else
            {
                if (CURSORPOSITION == 2) this.SelectionStart += 1;
            }

            //Is it now valid
            if (ValidDateTime(e) == false)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// This method relies on the text containing a colon, so that the split yields a second
        /// element for the minutes.
        /// </summary>
        private bool ValidDateTime(KeyPressEventArgs e)
        {
            //We need to check that the time is between 0000 hrs and 2359
            //We know its a valid number as we got to here
            int mInsertionPoint = SelectionStart;
            string bt = Text.Substring(0, mInsertionPoint);
            int mAfterPoint = mInsertionPoint + SelectionLength;
            string at = Text.Substring(mAfterPoint, Text.Length - mAfterPoint);
            // The candidate is the text as it would be after the typed character replaces the
            // selection. For example, with "12:30", the selection at 0 and length 1, typing '3'
            // gives "32:30", which is rejected because 32 > 24.
            string textString = bt + e.KeyChar + at;
            string[] textArray = textString.Split(':');

            int hours = 0;
            int minutes = 0;
            if (textArray[0] != "")
                hours = int.Parse(textArray[0]);

            if (textArray[1] != "")
                minutes = int.Parse(textArray[1]);

            if (hours > MaxHoursAllowed)
                return false;
            // With the default limit of 24, "24:00" is accepted but "24:01" is not.
            if (hours == MaxHoursAllowed && minutes > 0)
                return false;

            if (minutes >= 60)
                return false;
            return true;
        }

        private bool IsValidChar(char input)
        {
            string test = input.ToString();
            // Only the ASCII digits 0–9 match.
            return Regex.IsMatch(test, @"[0-9]");
        }

        /// <summary>
        /// FUNCTION		:   OnKeyDown
        /// DESCRIPTION		:   handles the delete key, deleting the character after the cursor unless it is the colon
        /// </summary>
        /// <param name="e"> </param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            //Check for the delete key
            if (e.KeyCode == Keys.Delete)
            {
                // Deleting a multi-character selection is blocked entirely.
                if (this.SelectionLength > 1)
                {
                    e.Handled = true;
                    return;
                }
                int CURSORPOSITION = this.SelectionStart;
                int nextpos = Next(CURSORPOSITION);
                if (CURSORPOSITION < this.Text.Length &&
                    nextpos > CURSORPOSITION)
                {
                    string NEXTCHAR = Text.Substring(CURSORPOSITION, 1);
                    if (NEXTCHAR != ":")
                    {
                        //Now do the delete
                        string bt = Text.Substring(0, CURSORPOSITION);
                        string at = Text.Substring(CURSORPOSITION + 1, Text.Length - (CURSORPOSITION + 1));
                        Text = bt + at;
                        SelectionStart = CURSORPOSITION;
                    }
                    // The key is marked handled even when the next character is the colon, so the
                    // default delete never runs.
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// FUNCTION	:	OnMouseUp
        /// DESCRIPTION	:	Selects the item under the cursor
        /// </summary>
        /// <param name="e"> </param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            //Get the position of the cursor
            int SELECTIONSTART = this.SelectionStart;
            int SELECTIONLENGTH = this.SelectionLength;
            if (SELECTIONSTART == this.MaxLength)
            {
                // When SELECTIONSTART equals MaxLength, Next returns it unchanged, so the cursor
                // steps back one place onto the last character.
                if (Next(SELECTIONSTART) == SELECTIONSTART)
                {
                    SELECTIONSTART = Prev(SELECTIONSTART);
                }
                else
                {
                    SELECTIONSTART = Next(SELECTIONSTART);
                }
                this.SelectionStart = SELECTIONSTART;
            }
            if (SELECTIONLENGTH < 1)
            {
                // A plain click selects one character, so the next digit typed replaces it rather
                // than lengthening the text.
                this.SelectionLength = 1;
            }
            else
            {
                // The selection end is pushed one position further by Next, unless that end is
                // already at MaxLength - 1 or beyond. For example, with MaxLength 5, start 0 and
                // length 2, the end 2 becomes 3 and the length becomes 3.
                SELECTIONLENGTH = SELECTIONLENGTH + (Next(SELECTIONSTART + SELECTIONLENGTH) - (SELECTIONSTART + SELECTIONLENGTH));
                this.SelectionLength = SELECTIONLENGTH;
            }
            base.OnMouseUp(e);
        }

        #endregion

        #region private methods
        /// <summary>
        /// Returns startPos - 1, or startPos itself when it is already 0.
        /// </summary>
        private int Prev(int startPos)
        {
            int TEMP = startPos;
            int RETURNVALUE = TEMP;
            while (TEMP > 0)
            {
                TEMP--;
                return TEMP;
            }
            return RETURNVALUE;
        }

        /// <summary>
        /// Returns startPos + 1 while startPos is below MaxLength - 1; otherwise it returns
        /// startPos unchanged.
        /// </summary>
        private int Next(int startPos)
        {
            //Get the position of the cursor
            int TEMP = startPos;
            int RETURNVALUE = TEMP;
            while (TEMP < this.MaxLength - 1)
            {
                TEMP++;
                return TEMP;
            }
            return RETURNVALUE;
        }
        #endregion

    }
}
