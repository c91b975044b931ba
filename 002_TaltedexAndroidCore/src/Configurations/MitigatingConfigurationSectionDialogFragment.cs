/*
 * A confirmation dialog with a yellow warning icon that also records which configuration section
 * it concerns. The section is saved with the instance state and restored when the dialog is
 * recreated.
 */
using Android.OS;
using Taltedex.Android.Core.Alerts;

namespace Taltedex.Android.Core.Configurations;

internal class MitigatingConfigurationSectionDialogFragment : ConfirmAlertDialogFragment
{
    internal ConfigurationSection Section { get; private set; }

    /// <summary>
    /// The platform recreates fragments through this constructor. In that case Section comes only
    /// from the saved state read in OnCreate.
    /// </summary>
    public MitigatingConfigurationSectionDialogFragment() { }

    internal MitigatingConfigurationSectionDialogFragment(
        ConfigurationSection section, 
        string title,
        string messageContent,
        string positiveText,
        string negativeText) : base(Resource.Drawable.WarningYellow, title, messageContent, positiveText, negativeText)
    {
        Section = section;
    }

    public override void OnCreate(Bundle? savedInstanceState)
    {
        base.OnCreate(savedInstanceState);

        if (savedInstanceState is not null)
        {
            RestoreInstanceState(savedInstanceState);
        }
    }
    
    private void RestoreInstanceState(Bundle savedInstanceState)
    {
        // The section is stored as its int value and cast back here.
        Section = (ConfigurationSection)savedInstanceState!.GetInt(nameof(Section));
    }

    public override void OnSaveInstanceState(Bundle outState)
    {
        base.OnSaveInstanceState(outState);

        outState!.PutInt(nameof(Section), (int)Section);
    }
}
