/*
 * Enumerates reading pane positions: Off = 0, Bottom = 1, Right = 2.
 */
using Melbevik.SmsPress;

namespace Melbevik.Etxt.Properties
{
    public enum ReadingPaneOptions
    {
        Off,
        Bottom,
        Right
    }
}
