namespace Outlook
{
    internal sealed partial class ApplicationEvents_10_EventProvider
    {
        /// <summary>
        /// Unadvises the sink helpers still connected and releases the connection point (called by Dispose).
        /// </summary>
        private void Finalize()
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint != null)
                {
                    foreach (ApplicationEvents_10_SinkHelper aSinkHelper in m_aEventSinkHelpers)
                    {
                        m_ConnectionPoint.Unadvise(aSinkHelper.m_dwCookie);
                    }

                    System.Runtime.InteropServices.Marshal.ReleaseComObject(
                        m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
    }
}
