/*
 * A header and an optional command for one entry of a drop-down button.
 */
using System.Windows.Input;

namespace LanviTia.Gen7.Swimming.WpfCommon.Models;

public class DropDownButtonEntry
{
    public DropDownButtonEntry(string header, ICommand? command)
    {
        Header = header;
        Command = command;
    }

    public ICommand? Command { get; set; }

    public string Header { get; set; }
}
