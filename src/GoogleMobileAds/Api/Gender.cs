/*
 * Declares a three-value gender enum, with Unknown first and so its default value.
 */
namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        Unknown,
        Male,
        Female
    }
}
