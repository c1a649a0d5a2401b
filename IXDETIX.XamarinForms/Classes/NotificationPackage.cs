// A push message's fields, as the push service hands them to the shared code.
namespace IXDETIX.XamarinForms.Classes
{
    public class NotificationPackage
    {
        public string Alert { get; set; }
        public string Badge { get; set; }
        public string OrganizationID { get; set; }
        public string Task { get; set; }
        public string WorkID { get; set; }
        public string UserID { get; set; }
    }
}
