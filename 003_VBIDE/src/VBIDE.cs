/*
 * The rest of the type library that the declarations beside this file name: the interfaces used as
 * base, parameter and return types (with no members, since nothing calls any) and the enumerations
 * used as parameter types.
 */
namespace VBIDE
{
    public interface _VBProject_Old
    {
    }

    public interface VBProject
    {
    }

    public interface VBComponent
    {
    }

    public interface Component
    {
    }

    public interface Reference
    {
    }

    public interface Property
    {
    }

    public interface Window
    {
    }

    public interface AddIn
    {
    }

    public enum vbext_ComponentType
    {
    }

    public enum vbext_ProjectType
    {
    }
}
