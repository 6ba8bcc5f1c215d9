/*
 * An administrator modelled as a User subtype that adds no members.
 */
namespace LanviTia.VirtualMeets.Common.Models
{
    public class AdminUser : User
    {
    }
}
