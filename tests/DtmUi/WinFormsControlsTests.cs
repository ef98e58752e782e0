using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;
using SydaRio.DtmManager.DtmUi.WinFormsControls;
using Xunit;

namespace Tests.DtmUi
{
    public class WinFormsControlsTests : IDisposable
    {
        private readonly DtmUiViewModel _root = new DtmUiViewModel();
        private readonly TextControlViewModel _text = new TextControlViewModel { Tag = "Name" };
        private readonly ComboBoxControlViewModel _combo = new ComboBoxControlViewModel { Tag = "Mode" };
        private readonly Form _form = new Form();
        private readonly AdvancedApplicationArea _area = new AdvancedApplicationArea { Dock = DockStyle.Fill };
        private readonly UiManager _uiManager;

        /// <summary>
        /// A shown form whose application area has the views "General" (text, combo, bit-enumerated control) and
        /// "Tabs" (tabs "One" and "Two"), rendered by the templates registered as the window registers them.
        /// </summary>
        public WinFormsControlsTests()
        {
            _combo.SetChoices(new List<ChoiceViewModel> { new ChoiceViewModel { Caption = "Off", Tag = "0" }, new ChoiceViewModel { Caption = "On", Tag = "1" } });
            var bits = new BitEnumeratedControlViewModel { Tag = "Flags" };
            bits.SetBitEnumerators(new List<BitEnumeratorViewModel> { new BitEnumeratorViewModel { Label = "A", Value = 1 }, new BitEnumeratorViewModel { Label = "B", Value = 2 } });
            var general = new GenericApplicationViewViewModel { ApplicationViewId = "General", LayoutManager = LayoutManager.Relative };
            general.SetControls(new List<ControlViewModel> { _text, _combo, bits });
            var tabs = new GenericTabbedApplicationViewViewModel { ApplicationViewId = "Tabs" };
            tabs.SetApplicationViews(new List<ApplicationViewBaseViewModel>
            {
                new GenericApplicationViewViewModel { ApplicationViewId = "One", Label = "One" },
                new GenericApplicationViewViewModel { ApplicationViewId = "Two", Label = "Two" },
            });
            _root.ApplicationArea = new ApplicationAreaViewModel();
            _root.ApplicationArea.SetApplicationViews(new List<ApplicationViewBaseViewModel> { general, tabs });

            _form.Controls.Add(_area);
            _uiManager = new UiManager(_form, _root.HelpProvider, null, AppDomain.CurrentDomain.BaseDirectory);
            _uiManager.RegisterControlTemplate(new WinFormsControlTemplate<TextControlViewModel, FdtTextControl>());
            _uiManager.RegisterControlTemplate(new WinFormsControlTemplate<ComboBoxControlViewModel, FdtComboBoxControl>());
            _uiManager.RegisterControlTemplate(new WinFormsControlTemplate<BitEnumeratedControlViewModel, FdtBitEnumeratedControl>());
            _uiManager.RegisterApplicationViewTemplate(new WinFormsApplicationViewTemplate<GenericApplicationViewViewModel, GenericApplicationView>());
            _uiManager.RegisterApplicationViewTemplate(new WinFormsApplicationViewTemplate<GenericTabbedApplicationViewViewModel, GenericTabbedApplicationView>());
            _area.ApplicationArea.AttachViewModelElement(_root.ApplicationArea);
            _form.Show();
        }

        public void Dispose()
        {
            _uiManager.Dispose();
            _form.Dispose();
        }

        [Fact]
        public void UiManagerBuildsTheRegisteredRendererOfEachControl()
        {
            GenericApplicationView view = Show<GenericApplicationView>("General");

            Assert.Equal(new[] { typeof(FdtTextControl), typeof(FdtComboBoxControl), typeof(FdtBitEnumeratedControl) },
                view.Controls.Cast<Control>().Select(c => c.GetType()));
        }

        [Fact]
        public void RenderersWriteUserEditsToTheirViewModels()
        {
            GenericApplicationView view = Show<GenericApplicationView>("General");
            FdtTextBox textBox = view.Controls.OfType<FdtTextControl>().Single().Controls.OfType<FdtTextBox>().Single();
            ComboBox comboBox = view.Controls.OfType<FdtComboBoxControl>().Single().Controls.OfType<ComboBox>().Single();

            textBox.Select();
            textBox.Text = "Pump 1";
            comboBox.Select();
            comboBox.SelectedIndex = 1;

            Assert.Equal("Pump 1", _text.Value);
            Assert.Equal("1", _combo.Value);
        }

        [Fact]
        public void TabbedViewShowsOneTabPerInnerView()
        {
            TabControl tabControl = Show<GenericTabbedApplicationView>("Tabs").Controls.OfType<TabControl>().Single();

            Assert.Equal(new[] { "One", "Two" }, tabControl.TabPages.Cast<TabPage>().Select(p => p.Text));
            Assert.All(tabControl.TabPages.Cast<TabPage>(), p => Assert.IsType<GenericApplicationView>(p.Controls[0]));
        }

        [Fact]
        public void ActionAreaApplyButtonRaisesStandardButtonActivated()
        {
            var actionArea = new ActionAreaViewModel();
            actionArea.SetStandardButtons(new List<ActionAreaStandardButtonViewModel>
            {
                new ActionAreaStandardButtonViewModel { Text = "OK", ButtonId = StandardActionButtonId.Ok },
                new ActionAreaStandardButtonViewModel { Text = "Apply", ButtonId = StandardActionButtonId.Apply },
            });
            var control = new ActionArea { Dock = DockStyle.Bottom };
            _form.Controls.Add(control);
            control.AttachViewModelElement(actionArea);
            var pressed = new List<StandardActionButtonId>();
            actionArea.StandardButtonActivated += (s, e) => pressed.Add(e.Id);

            control.Controls[0].Controls.OfType<Button>().Single(b => b.Text == "Apply").PerformClick();

            Assert.Equal(StandardActionButtonId.Apply, Assert.Single(pressed));
        }

        private T Show<T>(string viewId) where T : Control
        {
            _root.ApplicationArea.CurrentViewId = viewId;
            return _area.ApplicationArea.Controls.OfType<T>().Single(v => v.Visible);
        }
    }
}
