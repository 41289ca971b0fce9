/*
 * The rest of the type library that the declarations beside this file name: the interfaces in the
 * coclasses' base lists and in member signatures (with no members, since the coclasses declare their
 * members themselves), the enumerations used as parameter and property types, and the event delegates
 * that the event provider and the sink helpers hand on.
 */
namespace Outlook
{
    /// <summary>
    /// Both this interface and Application are empty markers, so they serve only as types in
    /// signatures and base lists; no member can be called through them.
    /// </summary>
    public interface _Application
    {
    }

    public interface Application
    {
    }

    /// <summary>
    /// The *_Event interfaces carry no event members, so nothing can subscribe through these types
    /// as declared.
    /// </summary>
    public interface ApplicationEvents_11_Event
    {
    }

    public interface ApplicationEvents_Event
    {
    }

    public interface ApplicationEvents_10_Event
    {
    }

    public interface _Inspector
    {
    }

    public interface Inspector
    {
    }

    public interface InspectorEvents_10_Event
    {
    }

    public interface InspectorEvents_Event
    {
    }

    public interface _Inspectors
    {
    }

    public interface Inspectors
    {
    }

    public interface InspectorsEvents_Event
    {
    }

    public interface _Explorers
    {
    }

    public interface Explorers
    {
    }

    public interface ExplorersEvents_Event
    {
    }

    public interface _Folders
    {
    }

    public interface Folders
    {
    }

    public interface FoldersEvents_Event
    {
    }

    public interface OutlookBarShortcuts
    {
    }

    public interface OutlookBarShortcutsEvents_Event
    {
    }

    public interface PostItem
    {
    }

    /// <summary>
    /// ItemEvents_10_Event and ItemEvents_Event pair with the two delegate sets below. The _10 set
    /// has one extra event.
    /// </summary>
    public interface ItemEvents_10_Event
    {
    }

    public interface ItemEvents_Event
    {
    }

    public interface ItemEvents
    {
    }

    public interface ItemEvents_10
    {
    }

    public interface NameSpace
    {
    }

    public interface AddressEntries
    {
    }

    public interface Explorer
    {
    }

    /// <summary>
    /// Received by AdvancedSearchComplete and AdvancedSearchStopped in the application event sink.
    /// </summary>
    public interface Search
    {
    }

    /// <summary>
    /// Passed to the sink's OptionsPagesAdd callback.
    /// </summary>
    public interface PropertyPages
    {
    }

    public interface OutlookBarGroup
    {
    }

    public interface OutlookBarGroups
    {
    }

    public interface MAPIFolder
    {
    }

    public interface MailItem
    {
    }

    public interface TaskItem
    {
    }

    public interface RecurrencePattern
    {
    }

    /// <summary>
    /// The parameter type of the attachment delegates in both item event sets.
    /// </summary>
    public interface Attachment
    {
    }

    public interface View
    {
    }

    public interface Items
    {
    }

    public interface MeetingItem
    {
    }

    public interface AppointmentItem
    {
    }

    public interface Recipient
    {
    }

    /// <summary>
    /// An enum with no named members still holds any value cast from int; its default value is 0,
    /// which has no name.
    /// </summary>
    public enum OlObjectClass
    {
    }

    public enum OlDisplayType
    {
    }

    public enum OlItemType
    {
    }

    public enum OlFormRegistry
    {
    }

    public enum OlInspectorClose
    {
    }

    public enum OlStoreType
    {
    }

    public enum OlTaskResponse
    {
    }

    public enum OlFolderDisplayMode
    {
    }

    public enum OlViewType
    {
    }

    public enum OlViewSaveOption
    {
    }

    public enum OlDefaultFolders
    {
    }

    /// <summary>
    /// Takes no arguments, which matches the parameterless Startup callback that the application
    /// sink forwards to it.
    /// </summary>
    public delegate void ApplicationEvents_10_StartupEventHandler();

    /// <summary>
    /// The ref bool Cancel parameter lets a handler's assignment reach the code that raised the
    /// event, because the same variable is shared rather than copied.
    /// </summary>
    public delegate void ItemEvents_10_BeforeDeleteEventHandler(object Item, ref bool Cancel);
    public delegate void ItemEvents_10_BeforeAttachmentSaveEventHandler(Attachment Attachment, ref bool Cancel);
    public delegate void ItemEvents_10_AttachmentReadEventHandler(Attachment Attachment);
    public delegate void ItemEvents_10_AttachmentAddEventHandler(Attachment Attachment);
    public delegate void ItemEvents_10_BeforeCheckNamesEventHandler(ref bool Cancel);
    public delegate void ItemEvents_10_WriteEventHandler(ref bool Cancel);
    public delegate void ItemEvents_10_SendEventHandler(ref bool Cancel);
    public delegate void ItemEvents_10_ReplyAllEventHandler(object Response, ref bool Cancel);
    public delegate void ItemEvents_10_ReplyEventHandler(object Response, ref bool Cancel);
    public delegate void ItemEvents_10_ReadEventHandler();
    /// <summary>
    /// PropertyChange and CustomPropertyChange hand over only the property's name, not its old or
    /// new value.
    /// </summary>
    public delegate void ItemEvents_10_PropertyChangeEventHandler(string Name);
    public delegate void ItemEvents_10_CloseEventHandler(ref bool Cancel);
    public delegate void ItemEvents_10_ForwardEventHandler(object Forward, ref bool Cancel);
    public delegate void ItemEvents_10_CustomPropertyChangeEventHandler(string Name);
    /// <summary>
    /// CustomAction passes both the action and the response object before Cancel, the only delegate
    /// here with three parameters.
    /// </summary>
    public delegate void ItemEvents_10_CustomActionEventHandler(object Action, object Response, ref bool Cancel);
    public delegate void ItemEvents_10_OpenEventHandler(ref bool Cancel);

    /// <summary>
    /// This set has the same signatures as the ItemEvents_10 set above, except that it has no
    /// BeforeDelete.
    /// </summary>
    public delegate void ItemEvents_BeforeAttachmentSaveEventHandler(Attachment Attachment, ref bool Cancel);
    public delegate void ItemEvents_AttachmentReadEventHandler(Attachment Attachment);
    public delegate void ItemEvents_AttachmentAddEventHandler(Attachment Attachment);
    public delegate void ItemEvents_BeforeCheckNamesEventHandler(ref bool Cancel);
    public delegate void ItemEvents_WriteEventHandler(ref bool Cancel);
    public delegate void ItemEvents_SendEventHandler(ref bool Cancel);
    public delegate void ItemEvents_ReplyAllEventHandler(object Response, ref bool Cancel);
    public delegate void ItemEvents_ReplyEventHandler(object Response, ref bool Cancel);
    public delegate void ItemEvents_ReadEventHandler();
    public delegate void ItemEvents_PropertyChangeEventHandler(string Name);
    public delegate void ItemEvents_CloseEventHandler(ref bool Cancel);
    public delegate void ItemEvents_ForwardEventHandler(object Forward, ref bool Cancel);
    public delegate void ItemEvents_CustomPropertyChangeEventHandler(string Name);
    public delegate void ItemEvents_CustomActionEventHandler(object Action, object Response, ref bool Cancel);
    public delegate void ItemEvents_OpenEventHandler(ref bool Cancel);
}
