namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Genders that can be passed along in the AdRequest
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// User has unspecified gender.
        /// </summary>
        Unknown,

        /// <summary>
        /// User is male.
        /// </summary>
        Male,

        /// <summary>
        /// User is female.
        /// </summary>
        Female
    }
}
