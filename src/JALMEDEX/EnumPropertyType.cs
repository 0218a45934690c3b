/*
 * Holds EnumPropertyType, an enum that declares no named members.
 */
namespace JALMEDEX
{
    public enum EnumPropertyType
    {
    }
}
