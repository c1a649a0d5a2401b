namespace IXDETIX.XamarinForms
{
    /// <summary>
    /// The shared code's name for the Android head's generated resource ids.
    /// </summary>
    public class R : Droid.Resource
    {
    }
}
