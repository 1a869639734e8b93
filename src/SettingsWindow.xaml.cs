using System.Windows.Markup;
using MahApps.Metro.Controls;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ComponentModel;
using System;
using System.Windows;
using System.Runtime.CompilerServices;

using xf6jHBc8ue09dtA5v9;

namespace BriteMex
{
    /// <summary>
    /// Interaction logic for SettingsWindow.xaml
    /// </summary>
    public class SettingsWindow : MetroWindow, IComponentConnector
    {
        private bool _contentLoaded;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SettingsWindow()
        {
            BdlBdw9kBgyiG5PnhN.N18pWpl91NLPNwNJUY.jQtaZv3zyMUF5();

            InitializeComponent();
            DataContext = new SettingsViewModel(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [DebuggerNonUserCode]
        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;
            else
            {
                _contentLoaded = true;
                Uri uri = new Uri(DWQCMF6DuXaaXdlMPV.Merrmku54k(830), UriKind.Relative);
                Application.LoadComponent(this, uri);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [DebuggerNonUserCode]
        [EditorBrowsable(EditorBrowsableState.Never)]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            _contentLoaded = true;
        }
    }
}
