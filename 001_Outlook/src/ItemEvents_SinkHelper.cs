using System;
using System.Runtime.InteropServices;

namespace Outlook
{
    /// <summary>
    /// ItemEvents_SinkHelper.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class ItemEvents_SinkHelper : ItemEvents
    {
        #region Public member variables

        /// <summary>
        /// The delegate used for the BeforeAttachmentSave event.
        /// </summary>
        public ItemEvents_BeforeAttachmentSaveEventHandler
            m_BeforeAttachmentSaveDelegate;

        /// <summary>
        /// The delegate used for the AttachmentRead event.
        /// </summary>
        public ItemEvents_AttachmentReadEventHandler
            m_AttachmentReadDelegate;

        /// <summary>
        /// The delegate used for the AttachmentAdd event.
        /// </summary>
        public ItemEvents_AttachmentAddEventHandler
            m_AttachmentAddDelegate;

        /// <summary>
        /// The delegate used for the BeforeCheckNames event.
        /// </summary>
        public ItemEvents_BeforeCheckNamesEventHandler
            m_BeforeCheckNamesDelegate;

        /// <summary>
        /// The delegate used for the Write event.
        /// </summary>
        public ItemEvents_WriteEventHandler
            m_WriteDelegate;

        /// <summary>
        /// The delegate used for the Send event.
        /// </summary>
        public ItemEvents_SendEventHandler
            m_SendDelegate;

        /// <summary>
        /// The delegate used for the ReplyAll event.
        /// </summary>
        public ItemEvents_ReplyAllEventHandler
            m_ReplyAllDelegate;

        /// <summary>
        /// The delegate used for the Reply event.
        /// </summary>
        public ItemEvents_ReplyEventHandler
            m_ReplyDelegate;

        /// <summary>
        /// The delegate used for the Read event.
        /// </summary>
        public ItemEvents_ReadEventHandler
            m_ReadDelegate;

        /// <summary>
        /// The delegate used for the PropertyChange event.
        /// </summary>
        public ItemEvents_PropertyChangeEventHandler
            m_PropertyChangeDelegate;

        /// <summary>
        /// The delegate used for the Close event.
        /// </summary>
        public ItemEvents_CloseEventHandler
            m_CloseDelegate;

        /// <summary>
        /// The delegate used for the Forward event.
        /// </summary>
        public ItemEvents_ForwardEventHandler
            m_ForwardDelegate;

        /// <summary>
        /// The delegate used for the CustomPropertyChange event.
        /// </summary>
        public ItemEvents_CustomPropertyChangeEventHandler
            m_CustomPropertyChangeDelegate;

        /// <summary>
        /// The delegate used for the CustomAction event.
        /// </summary>
        public ItemEvents_CustomActionEventHandler
            m_CustomActionDelegate;

        /// <summary>
        /// The delegate used for the Open event.
        /// </summary>
        public ItemEvents_OpenEventHandler
            m_OpenDelegate;

        /// <summary>
        /// The COM connection point cookie for this sink helper.
        /// </summary>
        public int m_dwCookie;
        #endregion // end Public member variables

        #region Constructor

        /// <summary>
        /// Constructs a new ItemEvents_SinkHelper.
        /// </summary>
        internal ItemEvents_SinkHelper()
        {
            m_dwCookie                  = 0;
            m_BeforeAttachmentSaveDelegate       = null;
            m_AttachmentReadDelegate       = null;
            m_AttachmentAddDelegate       = null;
            m_BeforeCheckNamesDelegate       = null;
            m_WriteDelegate       = null;
            m_SendDelegate       = null;
            m_ReplyAllDelegate       = null;
            m_ReplyDelegate       = null;
            m_ReadDelegate       = null;
            m_PropertyChangeDelegate       = null;
            m_CloseDelegate       = null;
            m_ForwardDelegate       = null;
            m_CustomPropertyChangeDelegate       = null;
            m_CustomActionDelegate       = null;
            m_OpenDelegate       = null;
        }
        #endregion // end Constructor

        #region ItemEvents Members

        #region BeforeAttachmentSave

        /// <summary>
        /// ItemEvents.BeforeAttachmentSave Event method.
        /// </summary>
        /// <param name="Attachment">An Attachment object.</param>
        /// <param name="Cancel">Set to True to cancel the operation.</param>
        public void BeforeAttachmentSave(Attachment Attachment, ref bool Cancel)
        {
            // Invoke delegate to fire events.
            if (null != m_BeforeAttachmentSaveDelegate)
            {
                m_BeforeAttachmentSaveDelegate(Attachment, ref Cancel);
            }
        }
        #endregion // end BeforeAttachmentSave event

        #region AttachmentRead

        /// <summary>
        /// ItemEvents.AttachmentRead Event method.
        /// </summary>
        /// <param name="Attachment">An Attachment object.</param>
        public void AttachmentRead(Attachment Attachment)
        {
            // Invoke delegate to fire events.
            if (null != m_AttachmentReadDelegate)
            {
                m_AttachmentReadDelegate(Attachment);
            }
        }
        #endregion // end AttachmentRead event

        #region AttachmentAdd

        /// <summary>
        /// ItemEvents.AttachmentAdd Event method.
        /// </summary>
        /// <param name="Attachment">An Attachment object.</param>
        public void AttachmentAdd(Attachment Attachment)
        {
            // Invoke delegate to fire events.
            if (null != m_AttachmentAddDelegate)
            {
                m_AttachmentAddDelegate(Attachment);
            }
        }
        #endregion // end AttachmentAdd event

        #region BeforeCheckNames

        /// <summary>
        /// ItemEvents.BeforeCheckNames Event method.
        /// </summary>
        /// <param name="Cancel">Set to True to cancel the operation.</param>
        public void BeforeCheckNames(ref bool Cancel)
        {
            // Invoke delegate to fire events.
            if (null != m_BeforeCheckNamesDelegate)
            {
                m_BeforeCheckNamesDelegate(ref Cancel);
            }
        }
        #endregion // end BeforeCheckNames event

        #region Write

        /// <summary>
        /// ItemEvents.Write Event method.
        /// </summary>
        /// <param name="Cancel">Set to True to cancel the operation.</param>
        public void Write(ref bool Cancel)
        {
            // Invoke delegate to fire events.
            if (null != m_WriteDelegate)
            {
                m_WriteDelegate(ref Cancel);
            }
        }
        #endregion // end Write event

        #region Send

        /// <summary>
        /// ItemEvents.Send Event method.
        /// </summary>
        /// <param name="Cancel">Set to True to cancel the operation.</param>
        public void Send(ref bool Cancel)
        {
            // Invoke delegate to fire events.
            if (null != m_SendDelegate)
            {
                m_SendDelegate(ref Cancel);
            }
        }
        #endregion // end Send event

        #region ReplyAll

        /// <summary>
        /// ItemEvents.ReplyAll Event method.
        /// </summary>
        /// <param name="Response">Response object.</param>
        /// <param name="Cancel">Set to True to cancel the operation.</param>
        public void ReplyAll(object Response, ref bool Cancel)
        {
            // Invoke delegate to fire events.
            if (null != m_ReplyAllDelegate)
            {
                m_ReplyAllDelegate(Response, ref Cancel);
            }
        }
        #endregion // end ReplyAll event

        #region Reply

        /// <summary>
        /// ItemEvents.Reply Event method.
        /// </summary>
        /// <param name="Response">Response object.</param>
        /// <param name="Cancel">Set to True to cancel the operation.</param>
        public void Reply(object Response, ref bool Cancel)
        {
            // Invoke delegate to fire events.
            if (null != m_ReplyDelegate)
            {
                m_ReplyDelegate(Response, ref Cancel);
            }
        }
        #endregion // end Reply event

        #region Read

        /// <summary>
        /// ItemEvents.Read Event method.
        /// </summary>
        public void Read()
        {
            // Invoke delegate to fire events.
            if (null != m_ReadDelegate)
            {
                m_ReadDelegate();
            }
        }
        #endregion // end Read event

        #region PropertyChange

        /// <summary>
        /// ItemEvents.PropertyChange Event method.
        /// </summary>
        /// <param name="Name">The changed property.</param>
        public void PropertyChange(System.String Name)
        {
            // Invoke delegate to fire events.
            if (null != m_PropertyChangeDelegate)
            {
                m_PropertyChangeDelegate(Name);
            }
        }
        #endregion // end PropertyChange event

        #region Close

        /// <summary>
        /// ItemEvents.Close Event method.
        /// </summary>
        /// <param name="Cancel">Set to True to cancel the operation.</param>
        public void Close(ref bool Cancel)
        {
            // Invoke delegate to fire events.
            if (null != m_CloseDelegate)
            {
                m_CloseDelegate(ref Cancel);
            }
        }
        #endregion // end Close event

        #region Forward

        /// <summary>
        /// ItemEvents.Forward Event method.
        /// </summary>
        /// <param name="Forward">Forward object.</param>
        /// <param name="Cancel">Set to True to cancel the operation.</param>
        public void Forward(object Forward, ref bool Cancel)
        {
            // Invoke delegate to fire events.
            if (null != m_ForwardDelegate)
            {
                m_ForwardDelegate(Forward, ref Cancel);
            }
        }
        #endregion // end Forward event

        #region CustomPropertyChange

        /// <summary>
        /// ItemEvents.CustomPropertyChange Event method.
        /// </summary>
        /// <param name="Name">The changed property.</param>
        public void CustomPropertyChange(System.String Name)
        {
            // Invoke delegate to fire events.
            if (null != m_CustomPropertyChangeDelegate)
            {
                m_CustomPropertyChangeDelegate(Name);
            }
        }
        #endregion // end CustomPropertyChange event

        #region CustomAction

        /// <summary>
        /// ItemEvents.CustomAction Event method.
        /// </summary>
        /// <param name="Action">Action object.</param>
        /// <param name="Response">Response object.</param>
        /// <param name="Cancel">Set to True to cancel the operation.</param>
        public void CustomAction(object Action, object Response, ref bool Cancel)
        {
            // Invoke delegate to fire events.
            if (null != m_CustomActionDelegate)
            {
                m_CustomActionDelegate(Action, Response, ref Cancel);
            }
        }
        #endregion // end CustomAction event

        #region Open

        /// <summary>
        /// ItemEvents.Open Event method.
        /// </summary>
        /// <param name="Cancel">Set to True to cancel the operation.</param>
        public void Open(ref bool Cancel)
        {
            // Invoke delegate to fire events.
            if (null != m_OpenDelegate)
            {
                m_OpenDelegate(ref Cancel);
            }
        }
        #endregion // end Open event
        #endregion // end ItemEvents Members
    } // end class ItemEvents_SinkHelper
} // end namespace Outlook
