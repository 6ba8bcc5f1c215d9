namespace LanviTia.VirtualMeets.Common.Models
{
    /// <summary>
    /// A signed-in user, known by the object identifier of the sign-in service.
    /// </summary>
    public class User
    {
        public string Objectidentifier { get; set; }
    }
}
