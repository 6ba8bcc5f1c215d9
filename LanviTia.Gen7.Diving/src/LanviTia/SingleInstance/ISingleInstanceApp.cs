/*
 * Contract for an app that accepts command-line arguments passed on to it.
 */
using System.Collections.Generic;

namespace LanviTia.SingleInstance
{
    public interface ISingleInstanceApp
    {
        bool SignalExternalCommandLineArgs(IList<string> args);
    }
}
