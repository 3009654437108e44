using System.Collections;

/// <summary>
/// Collects whichever user profile fields are supplied into one table and queues it as a single
/// GA_User event. Fields left null or unset are not sent.
/// </summary>
public class GA_User
{
    /// <summary>
    /// Unknown adds no gender field. Male is sent as the char 'M' and Female as the char 'F'.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown gender
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Male gender
        /// </summary>
        Male = 1,

        /// <summary>
        /// Female gender
        /// </summary>
        Female = 2
    }

    /// <summary>
    /// Default constructor
    /// </summary>
    public GA_User()
    {
    }

    /// <summary>
    /// Creates a new user entry
    /// </summary>
    /// <param name="gender">Gender</param>
    /// <param name="birth_year">Birth year</param>
    /// <param name="friend_count">Friend count</param>
    public void NewUser(Gender gender, int? birth_year, int? friend_count)
    {
        // Every device, install and ID field is passed as null, so only gender, birth year and
        // friend count can be sent.
        CreateNewUser(gender, birth_year, friend_count,
                      null, null, null,
                      null, null, null,
                      null, null, null,
                      null, null, null,
                      null, null, null);
    }

    /// <summary>
    /// Creates a new user entry
    /// </summary>
    /// <param name="gender">Gender</param>
    /// <param name="birth_year">Birth year</param>
    /// <param name="friend_count">Friend count</param>
    /// <param name="ios_id">IOS unique user id</param>
    /// <param name="android_id">Android unique user id</param>
    /// <param name="platform">Platform name, like iphone, android or windows</param>
    /// <param name="device">Device model, like iPhone 4, Samsung Galaxy S2, etc.</param>
    /// <param name="os">Operation systemt</param>
    /// <param name="osVersion">Operation systemt version</param>
    /// <param name="sdk">SDK version</param>
    /// <param name="android_adID">Android advertising id</param>
    public void NewUser(Gender gender, int? birth_year, int? friend_count, string ios_id, string android_id, string platform, string device, string os, string osVersion, string sdk, string android_adID)
    {
        // The install fields and facebookID go in as null. android_adID is still the last argument
        // of CreateNewUser.
        CreateNewUser(gender, birth_year, friend_count,
                      ios_id, android_id, platform,
                      device, os, osVersion,
                      sdk, null, null,
                      null, null, null,
                      null, null, android_adID);
    }

    /// <summary>
    /// Creates a new user entry
    /// </summary>
    /// <param name="gender">Gender</param>
    /// <param name="birth_year">Birth year</param>
    /// <param name="friend_count">Friend count</param>
    /// <param name="ios_id">IOS unique user id</param>
    /// <param name="android_id">Android unique user id</param>
    /// <param name="platform">Platform name, like iphone, android or windows</param>
    /// <param name="device">Device model, like iPhone 4, Samsung Galaxy S2, etc.</param>
    /// <param name="os">Operation systemt</param>
    /// <param name="osVersion">Operation systemt version</param>
    /// <param name="sdk">SDK version</param>
    /// <param name="installPublisher">Install publisher</param>
    /// <param name="installSite">Install site</param>
    /// <param name="installCampaign">Install campaign</param>
    /// <param name="installAdgroup">Install ad group</param>
    /// <param name="installAd">Install advertisement</param>
    /// <param name="installKeyword">Install keyword</param>
    /// <param name="facebookID">Facebook unique user id</param>
    /// <param name="android_adID">Android advertising id</param>
    public void NewUser(Gender gender, int? birth_year, int? friend_count, string ios_id, string android_id, string platform, string device, string os, string osVersion, string sdk, string installPublisher, string installSite, string installCampaign, string installAdgroup, string installAd, string installKeyword, string facebookID, string android_adID)
    {
        // The arguments must stay in the exact order of CreateNewUser's parameters. Nearly all are
        // strings, so a swapped pair still compiles and just files values under the wrong field.
        CreateNewUser(gender, birth_year, friend_count,
                      ios_id, android_id, platform,
                      device, os, osVersion,
                      sdk, installPublisher, installSite,
                      installCampaign, installAdgroup, installAd,
                      installKeyword, facebookID, android_adID);
    }

    /// <summary>
    /// Creates a new user entry
    /// </summary>
    /// <param name="gender">Gender</param>
    /// <param name="birth_year">Birth year</param>
    /// <param name="friend_count">Friend count</param>
    /// <param name="ios_id">IOS unique user id</param>
    /// <param name="android_id">Android unique user id</param>
    /// <param name="platform">Platform name, like iphone, android or windows</param>
    /// <param name="device">Device model, like iPhone 4, Samsung Galaxy S2, etc.</param>
    /// <param name="os">Operation systemt</param>
    /// <param name="osVersion">Operation systemt version</param>
    /// <param name="sdk">SDK version</param>
    /// <param name="installPublisher">Install publisher</param>
    /// <param name="installSite">Install site</param>
    /// <param name="installCampaign">Install campaign</param>
    /// <param name="installAdgroup">Install ad group</param>
    /// <param name="installAd">Install advertisement</param>
    /// <param name="installKeyword">Install keyword</param>
    /// <param name="facebookID">Facebook unique user id</param>
    /// <param name="android_adID">Android advertising id</param>
    private void CreateNewUser(Gender gender, int? birth_year, int? friend_count, string ios_id, string android_id, string platform, string device, string os, string osVersion, string sdk, string installPublisher, string installSite, string installCampaign, string installAdgroup, string installAd, string installKeyword, string facebookID, string android_adID)
    {
        // Hashtable.Add throws ArgumentException on a key that is already present, so each field
        // type must be added at most once below.
        Hashtable customFields = new Hashtable();

        // Gender is stored as a char, while every other value is stored as a string.
        if (gender == Gender.Male)
        {
            customFields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Gender], 'M');
        }
        else if (gender == Gender.Female)
        {
            customFields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Gender], 'F');
        }

        // A birth year of 0 counts as not given. Negative years are still sent.
        if (birth_year.HasValue && birth_year.Value != 0)
        {
            customFields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Birth_year], birth_year.ToString());
        }

        // Unlike birth year, a friend count of 0 is sent.
        if (friend_count.HasValue)
        {
            customFields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Friend_Count], friend_count.ToString());
        }

        // Only null is skipped from here on. An empty string is still added as a field.
        if (ios_id != null)
        {
            customFields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Ios_id], ios_id);
        }

        if (android_id != null)
        {
            customFields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Android_id], android_id);
        }

        if (platform != null)
        {
            customFields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Platform], platform);
        }

        if (device != null)
        {
            customFields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Device], device);
        }

        if (os != null)
        {
            customFields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Os], os);
        }

        if (osVersion != null)
        {
            customFields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.OsVersion], osVersion);
        }

        if (sdk != null)
        {
            customFields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Sdk], sdk);
        }

        if (installPublisher != null)
        {
            customFields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallPublisher], installPublisher);
        }

        if (installSite != null)
        {
            customFields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallSite], installSite);
        }

        if (installCampaign != null)
        {
            customFields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallCampaign], installCampaign);
        }

        if (installAdgroup != null)
        {
            customFields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallAdgroup], installAdgroup);
        }

        if (installAd != null)
        {
            customFields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallAd], installAd);
        }

        if (installKeyword != null)
        {
            customFields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.InstallKeyword], installKeyword);
        }

        if (facebookID != null)
        {
            customFields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.FacebookID], facebookID);
        }

        if (android_adID != null)
        {
            customFields.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.AndroidAdID], android_adID);
        }

        // With Unknown gender and nothing else set, the table stays empty. Nothing is queued and
        // only a warning is logged.
        if (customFields.Count == 0)
        {
            GA.LogWarning("GA: No data to send with NewUser event; event will not be added to queue");
            return;
        }

        // The whole table is queued as one item under the GA_User category.
        GA_Queue.AddItem(customFields, GA_Submit.CategoryType.GA_User, false);
    }
}
