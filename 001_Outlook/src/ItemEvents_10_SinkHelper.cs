/*
 * Receives item event calls through the ItemEvents_10 interface and forwards each one to a
 * delegate field held for that event. Outside code sets the public delegate fields, and each
 * interface method then calls its own delegate when that delegate is set. Every method is a null
 * check followed by a call. No state is shared between the methods. When a delegate is left null,
 * its event is ignored, and any ref cancel argument goes back to the caller unchanged.
 */
namespace Outlook
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// With ClassInterfaceType.None, no class interface is generated for COM, so COM callers reach
    /// this object only through the interfaces it implements.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class ItemEvents_10_SinkHelper : ItemEvents_10
    {
        /// <summary>
        /// Public field holding an int that the constructor sets to 0; nothing else in this class
        /// reads or writes it.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Because cancel is passed by ref, a value the handler writes is returned to whoever
        /// raised the event. If no handler is set, cancel keeps the value it came in with.
        /// </summary>
        public void BeforeDelete(object item, ref bool cancel)
        {
            if (this.m_BeforeDeleteDelegate != null)
            {
                this.m_BeforeDeleteDelegate(item, ref cancel);
            }
        }

        public void BeforeAttachmentSave(Attachment attachment, ref bool cancel)
        {
            if (this.m_BeforeAttachmentSaveDelegate != null)
            {
                this.m_BeforeAttachmentSaveDelegate(attachment, ref cancel);
            }
        }

        public void AttachmentRead(Attachment attachment)
        {
            if (this.m_AttachmentReadDelegate != null)
            {
                this.m_AttachmentReadDelegate(attachment);
            }
        }

        public void AttachmentAdd(Attachment attachment)
        {
            if (this.m_AttachmentAddDelegate != null)
            {
                this.m_AttachmentAddDelegate(attachment);
            }
        }

        /// <summary>
        /// This event carries only the cancel flag, so a handler can veto the action but gets no
        /// other data about it.
        /// </summary>
        public void BeforeCheckNames(ref bool cancel)
        {
            if (this.m_BeforeCheckNamesDelegate != null)
            {
                this.m_BeforeCheckNamesDelegate(ref cancel);
            }
        }

        public void Write(ref bool cancel)
        {
            if (this.m_WriteDelegate != null)
            {
                this.m_WriteDelegate(ref cancel);
            }
        }

        public void Send(ref bool cancel)
        {
            if (this.m_SendDelegate != null)
            {
                this.m_SendDelegate(ref cancel);
            }
        }

        public void ReplyAll(object response, ref bool cancel)
        {
            if (this.m_ReplyAllDelegate != null)
            {
                this.m_ReplyAllDelegate(response, ref cancel);
            }
        }

        public void Reply(object response, ref bool cancel)
        {
            if (this.m_ReplyDelegate != null)
            {
                this.m_ReplyDelegate(response, ref cancel);
            }
        }

        /// <summary>
        /// Read takes no arguments and returns nothing, so a handler here can only react to the
        /// event and cannot cancel it.
        /// </summary>
        public void Read()
        {
            if (this.m_ReadDelegate != null)
            {
                this.m_ReadDelegate();
            }
        }

        /// <summary>
        /// The handler receives only the name string, and the event cannot be cancelled.
        /// </summary>
        public void PropertyChange(string name)
        {
            if (this.m_PropertyChangeDelegate != null)
            {
                this.m_PropertyChangeDelegate(name);
            }
        }

        public void Close(ref bool cancel)
        {
            if (this.m_CloseDelegate != null)
            {
                this.m_CloseDelegate(ref cancel);
            }
        }

        public void Forward(object forward, ref bool cancel)
        {
            if (this.m_ForwardDelegate != null)
            {
                this.m_ForwardDelegate(forward, ref cancel);
            }
        }

        public void CustomPropertyChange(string name)
        {
            if (this.m_CustomPropertyChangeDelegate != null)
            {
                this.m_CustomPropertyChangeDelegate(name);
            }
        }

        /// <summary>
        /// Both action and response are passed through untyped as object, so the handler must cast
        /// them itself.
        /// </summary>
        public void CustomAction(object action, object response, ref bool cancel)
        {
            if (this.m_CustomActionDelegate != null)
            {
                this.m_CustomActionDelegate(action, response, ref cancel);
            }
        }

        public void Open(ref bool cancel)
        {
            if (this.m_OpenDelegate != null)
            {
                this.m_OpenDelegate(ref cancel);
            }
        }

        /// <summary>
        /// Being internal, the constructor can only be called from code in the same assembly. The
        /// explicit assignments give the same values as the field defaults.
        /// </summary>
        internal ItemEvents_10_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_BeforeDeleteDelegate = null;
            this.m_BeforeAttachmentSaveDelegate = null;
            this.m_AttachmentReadDelegate = null;
            this.m_AttachmentAddDelegate = null;
            this.m_BeforeCheckNamesDelegate = null;
            this.m_WriteDelegate = null;
            this.m_SendDelegate = null;
            this.m_ReplyAllDelegate = null;
            this.m_ReplyDelegate = null;
            this.m_ReadDelegate = null;
            this.m_PropertyChangeDelegate = null;
            this.m_CloseDelegate = null;
            this.m_ForwardDelegate = null;
            this.m_CustomPropertyChangeDelegate = null;
            this.m_CustomActionDelegate = null;
            this.m_OpenDelegate = null;
        }

        /// <summary>
        /// There is one public delegate field for each interface method. Assigning a field replaces
        /// any earlier handler. If a combined multicast delegate is stored instead, its targets run
        /// in order, and each target sees the cancel value left by the one before it.
        /// </summary>
        public ItemEvents_10_BeforeDeleteEventHandler m_BeforeDeleteDelegate;
        public ItemEvents_10_BeforeAttachmentSaveEventHandler m_BeforeAttachmentSaveDelegate;
        public ItemEvents_10_AttachmentReadEventHandler m_AttachmentReadDelegate;
        public ItemEvents_10_AttachmentAddEventHandler m_AttachmentAddDelegate;
        public ItemEvents_10_BeforeCheckNamesEventHandler m_BeforeCheckNamesDelegate;
        public ItemEvents_10_WriteEventHandler m_WriteDelegate;
        public ItemEvents_10_SendEventHandler m_SendDelegate;
        public ItemEvents_10_ReplyAllEventHandler m_ReplyAllDelegate;
        public ItemEvents_10_ReplyEventHandler m_ReplyDelegate;
        public ItemEvents_10_ReadEventHandler m_ReadDelegate;
        public ItemEvents_10_PropertyChangeEventHandler m_PropertyChangeDelegate;
        public ItemEvents_10_CloseEventHandler m_CloseDelegate;
        public ItemEvents_10_ForwardEventHandler m_ForwardDelegate;
        public ItemEvents_10_CustomPropertyChangeEventHandler m_CustomPropertyChangeDelegate;
        public ItemEvents_10_CustomActionEventHandler m_CustomActionDelegate;
        public ItemEvents_10_OpenEventHandler m_OpenDelegate;
    }
}
