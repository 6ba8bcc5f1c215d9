using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security;
using System.Windows.Forms;
using Welvanix.DisplayLink.CentralCore;
using Welvanix.DisplayLink.Interfaces.DataInput;
using WeifenLuo.WinFormsUI.Docking;

namespace PluginExampleHost
{
    /// <summary>
    /// Does the display host's part for each input plug-in: loads it, registers it under its
    /// module name, asks for its option panels and windows and polls its data items. Plug-ins are
    /// the files named on the command line, else every Welvanix.DisplayLink.Inputs.*.dll beside
    /// this program.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            var folder = AppDomain.CurrentDomain.BaseDirectory;
            var files = args.Length > 0 ? args : Directory.GetFiles(folder, "Welvanix.DisplayLink.Inputs.*.dll");
            var hostKey = Assembly.GetEntryAssembly().GetName().GetPublicKey();
            Console.WriteLine("Host public key: " + (hostKey == null || hostKey.Length == 0
                ? "none (this host is not signed)"
                : BitConverter.ToString(hostKey).Replace("-", "")));

            var started = 0;
            foreach (var file in files.OrderBy(f => f, StringComparer.Ordinal))
            {
                foreach (var type in Assembly.LoadFrom(file).GetTypes()
                             .Where(t => typeof(IDataInput).IsAssignableFrom(t) && !t.IsAbstract))
                {
                    var name = type.GetCustomAttribute<ModuleNameAttribute>()?.Name ?? type.Name;
                    Console.WriteLine($"Loading input '{name}' ({type.FullName}) from {Path.GetFileName(file)}");

                    IDataInput input;
                    try
                    {
                        // The type is initialized before an instance is made, so a failed type
                        // leaves no half-made instance for the finalizer.
                        RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                        input = (IDataInput)Activator.CreateInstance(type, true);
                    }
                    catch (Exception e) when (FindSecurityException(e) != null)
                    {
                        Console.WriteLine($"  stopped at the key gate: its static constructor compares the host's public key " +
                                          $"with its own and threw {FindSecurityException(e).GetType().FullName}; " +
                                          "no option panel, window or data item can be reached.");
                        continue;
                    }

                    Drive(name, input);
                    started++;
                }
            }

            Console.WriteLine($"{started} of the plug-ins started.");
            return 0;
        }

        private static void Drive(string name, IDataInput input)
        {
            DisplayLinkCore.GetDisplayLinkCore().RegisterInput(name, input);
            input.Authenticate(string.Empty);
            input.LoadDataFromDisk();

            foreach (var panelName in input.OptionPanelList)
            {
                var panel = input.GetOptionPanel(panelName);
                Console.WriteLine($"  option panel '{panelName}': {panel?.GetType().Name ?? "none"}");
            }

            using (var form = new Form())
            {
                var dockPanel = new DockPanel { Dock = DockStyle.Fill };
                form.Controls.Add(dockPanel);
                foreach (var windowName in input.WindowList)
                {
                    try
                    {
                        input.ShowWindow(windowName, dockPanel);
                        Console.WriteLine($"  window '{windowName}' shown");
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine($"  window '{windowName}' not shown: {e.Message}");
                    }
                }
            }

            foreach (var code in input.ItemList.Keys.OrderBy(c => c, StringComparer.Ordinal))
            {
                Console.WriteLine($"  {code} = '{input.GetDataItem(code, 1, 1, 0, null)}' " +
                                  $"(default '{input.GetDataItemDefault(code, 1, 1, 0, null)}')");
            }

            input.SaveDataToDisk();
            (input as IDisposable)?.Dispose();
        }

        private static SecurityException FindSecurityException(Exception e)
        {
            for (; e != null; e = e.InnerException)
            {
                if (e is SecurityException security)
                {
                    return security;
                }
            }

            return null;
        }
    }
}
