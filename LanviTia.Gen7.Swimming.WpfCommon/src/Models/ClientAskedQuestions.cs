using System.Linq;
using LanviTia.Gen7.Swimming.WpfCommon.Settings;

namespace LanviTia.Gen7.Swimming.WpfCommon.Models;

/// <summary>
/// The user's answers to the client's one-time questions (licence agreement, privacy policy,
/// automatic connection, what's-new notices): one row of the AskedQuestions table in the client
/// settings database. Instance is that row, loaded or created on first use; SaveSettings writes
/// changes back.
/// </summary>
public class ClientAskedQuestions
{
    private static ClientAskedQuestions? _instance;

    public static ClientAskedQuestions Instance
    {
        get
        {
            lock (ClientSettingsStore.SyncRoot)
            {
                if (_instance == null)
                {
                    var context = ClientSettingsStore.Context;
                    var questions = context.AskedQuestions.OrderBy(q => q.Id).FirstOrDefault();
                    if (questions == null)
                    {
                        questions = new ClientAskedQuestions();
                        context.AskedQuestions.Add(questions);
                        context.SaveChanges();
                    }

                    _instance = questions;
                }

                return _instance;
            }
        }
    }

    public int Id { get; set; }

    public bool AcceptedEula { get; set; }

    public bool AcceptedPrivacyPolicy { get; set; }

    public bool AutoConnectTimer { get; set; }

    public bool? HideInternetConnectionWarning { get; set; }

    public bool? HideWhatsNew_1_2_0 { get; set; }

    public bool? HideWhatsNew_1_3_0 { get; set; }

    public bool? HideWhatsNew_1_4_0 { get; set; }

    public bool? HideWhatsNew_1_6_0 { get; set; }

    public bool? HideWhatsNew_2022_0_0 { get; set; }

    public bool? HideWhatsNew_2023_0_0 { get; set; }

    public bool? HideWhatsNew_2024_0_0 { get; set; }

    public bool? HideWhatsNew_2025_0_0 { get; set; }

    public bool? HideWhatsNew_2026_0_0 { get; set; }

    public bool LaunchDiving { get; set; }

    public bool PurchaseDiving { get; set; }

    public bool SignupForUpdate { get; set; }

    public void SaveSettings()
    {
        ClientSettingsStore.Save();
    }
}
