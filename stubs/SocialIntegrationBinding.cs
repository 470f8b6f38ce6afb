// Stand-in of the device plug-in that the game asks for the device's language.
using System;

public class SocialIntegrationBinding
{
    /// <summary>The first two letters of this machine's LANG (ru_RU.UTF-8 gives "ru"); "en" where it is unset.</summary>
    public static string GetDeviceLanguage()
    {
        string lang = Environment.GetEnvironmentVariable("LANG");
        return string.IsNullOrEmpty(lang) || lang.Length < 2 ? "en" : lang.Substring(0, 2);
    }
}
