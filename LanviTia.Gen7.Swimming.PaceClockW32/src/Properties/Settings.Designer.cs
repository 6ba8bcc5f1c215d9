using System.Configuration;

namespace LanviTia.Gen7.Swimming.PaceClockW32.Properties;

/// <summary>
/// User settings.
/// </summary>
internal sealed class Settings : ApplicationSettingsBase
{
    private static Settings defaultInstance = (Settings)Synchronized(new Settings());

    public static Settings Default => defaultInstance;

    [UserScopedSetting]
    [DefaultSettingValue("")]
    public string Culture
    {
        get => (string)this["Culture"];
        set => this["Culture"] = value;
    }

    [UserScopedSetting]
    [DefaultSettingValue("")]
    public string Theme
    {
        get => (string)this["Theme"];
        set => this["Theme"] = value;
    }

    [UserScopedSetting]
    [DefaultSettingValue("")]
    public string Accent
    {
        get => (string)this["Accent"];
        set => this["Accent"] = value;
    }

    [UserScopedSetting]
    [DefaultSettingValue("False")]
    public bool IsDemo
    {
        get => (bool)this["IsDemo"];
        set => this["IsDemo"] = value;
    }

    [UserScopedSetting]
    [DefaultSettingValue("False")]
    public bool AcceptedEula
    {
        get => (bool)this["AcceptedEula"];
        set => this["AcceptedEula"] = value;
    }

    [UserScopedSetting]
    [DefaultSettingValue("False")]
    public bool AcceptedPrivacy
    {
        get => (bool)this["AcceptedPrivacy"];
        set => this["AcceptedPrivacy"] = value;
    }

    [UserScopedSetting]
    [DefaultSettingValue("False")]
    public bool EnableAnimations
    {
        get => (bool)this["EnableAnimations"];
        set => this["EnableAnimations"] = value;
    }

    [UserScopedSetting]
    [DefaultSettingValue("")]
    public string Server
    {
        get => (string)this["Server"];
        set => this["Server"] = value;
    }

    [UserScopedSetting]
    [DefaultSettingValue("False")]
    public bool IsDiagMode
    {
        get => (bool)this["IsDiagMode"];
        set => this["IsDiagMode"] = value;
    }
}
