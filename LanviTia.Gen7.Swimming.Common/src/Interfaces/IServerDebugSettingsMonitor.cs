/*
 * Hands out the current IServerDebugSettings through a single read-only property.
 */
namespace LanviTia.Gen7.Swimming.Common.Interfaces;

public interface IServerDebugSettingsMonitor
{
	IServerDebugSettings CurrentSettings { get; }
}
