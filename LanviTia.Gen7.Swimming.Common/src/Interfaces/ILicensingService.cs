/*
 * Supplies a License asynchronously, either by a plain get or by a refresh.
 */
using System.Threading.Tasks;
using LanviTia.Gen7.Swimming.Common.OtherModels;

namespace LanviTia.Gen7.Swimming.Common.Interfaces;

public interface ILicensingService
{
	Task<License> GetLicense();
	Task<License> RefreshLicense();
}
