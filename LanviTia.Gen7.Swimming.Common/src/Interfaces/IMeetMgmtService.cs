/*
 * Synchronous calls that set a course's current session and cycle a port.
 */
namespace LanviTia.Gen7.Swimming.Common.Interfaces;

public interface IMeetMgmtService
{
	void SetCurrentSession(int courseId, int sessionId);
	void CyclePort();
}
