/*
 * Asks the user which judging panel to use. Each of two commands records the choice in IsPanelB
 * and then confirms through the inherited Ok call, passing null.
 */
using LanviTia.Gen7.Diving.Common;
using LanviTia.WpfHelpers.BaseClasses;
using Prism.Commands;
using Prism.Events;

namespace LanviTia.Gen7.Diving.RunEventModule.ViewModels
{
    public class PostJudgesCallViewModel:ConfirmationViewModelBase
    {
        private bool _isPanelB;

        /// <summary>
        /// Both commands are built here without a can-execute check, so Prism treats them as always
        /// enabled.
        /// </summary>
        public PostJudgesCallViewModel()
        {

            Title = Common.Properties.Resources.WhichPanel;
            _panelACommand = new DelegateCommand(PanelA);
            _panelBCommand = new DelegateCommand(PanelB);
        }
        public bool IsPanelB
        {
            get { return _isPanelB; }
            set
            {
                // PropertyChanged is raised only on an actual change, so picking the same panel
                // twice notifies bindings once.
                if (value != _isPanelB)
                {
                    _isPanelB = value;
                    RaisePropertyChanged("IsPanelB");
                }
            }
        }


        private DelegateCommand _panelACommand;
        public DelegateCommand PanelACommand
        {
            get { return _panelACommand; }
            set
            {
                if (value != _panelACommand)
                {
                    _panelACommand = value;
                    RaisePropertyChanged("PanelACommand");
                }
            }
        }

        private DelegateCommand _panelBCommand;
        public DelegateCommand PanelBCommand
        {
            get { return _panelBCommand; }
            set
            {
                if (value != _panelBCommand)
                {
                    _panelBCommand = value;
                    RaisePropertyChanged("PanelBCommand");
                }
            }
        }

        private void PanelA()
        {
            // The flag is set before Ok so that code reacting to the confirmation already sees the
            // chosen panel.
            IsPanelB = false;
            Ok(null);
        }

        private void PanelB()
        {
            // Panel B is the only choice that sets IsPanelB to true.
            IsPanelB = true;
            Ok(null);
        }
    }
}
