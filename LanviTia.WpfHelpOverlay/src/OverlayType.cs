namespace LanviTia.WpfHelpOverlay
{
	/// <summary>
	/// How a help entry is shown over its control. No caller names a kind, so entries keep the
	/// default one.
	/// </summary>
	public enum OverlayType
	{
		Default
	}
}
