// A work item, passed through the formula evaluators untouched.
namespace IXDETIX.XamarinForms.Models
{
    public class WorkItem
    {
    }
}
