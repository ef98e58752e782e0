/*
 * Builds a small view-model tree and checks it end to end. The tree is a root with a navigation
 * entry and a tabbed view "General", whose tab "Ip" holds one text control. The tests cover how
 * the status area follows edits of that control, how activating navigation selects a view, how a
 * tag is found inside tabs, and where the range validators put their bounds. Each test gets a
 * fresh tree, because xUnit builds a new instance of the class for every test.
 */
using System.Collections.Generic;
using SydaRio.DtmManager.DtmUi.ViewModel;
using Xunit;

namespace Tests.DtmUi
{
    public class ViewModelTests
    {
        private readonly DtmUiViewModel _root = new DtmUiViewModel { StatusArea = new StatusAreaViewModel() };
        /// <summary>
        /// The 0..10 validator makes "7" a valid entry and "11" an invalid one in the status-area
        /// test.
        /// </summary>
        private readonly TextControlViewModel _text = new TextControlViewModel { Tag = "P1", Validator = new ValidatorNumericRangeSigned(0, 10) };

        /// <summary>
        /// Root with one tabbed view "General" whose tab "Ip" holds the text control, and a navigation entry for "General".
        /// </summary>
        public ViewModelTests()
        {
            var tab = new GenericApplicationViewViewModel { ApplicationViewId = "Ip" };
            tab.SetControls(new List<ControlViewModel> { _text });
            var general = new GenericTabbedApplicationViewViewModel { ApplicationViewId = "General" };
            general.SetApplicationViews(new List<ApplicationViewBaseViewModel> { tab });
            var area = new ApplicationAreaViewModel();
            area.SetApplicationViews(new List<ApplicationViewBaseViewModel> { general });
            _root.ApplicationArea = area;
            var navigation = new NavigationViewModel();
            navigation.SetRootElements(new[] { new NavigationElementViewModel { ApplicationViewId = "General" } });
            _root.Navigation = navigation;
            // Turns on the status-area tracking that the edit test reads through
            // StatusArea.ParameterState.
            _root.AutoSetStatusAreaState = true;
        }

        [Fact]
        public void StatusAreaFollowsEditedParameterControls()
        {
            var changed = new List<string>();
            // Records every property name the control raises, to prove that applying a string
            // raises "Value".
            _text.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            Assert.Equal(ParameterState.Unchanged, _root.StatusArea.ParameterState);

            _text.ApplyValueFromString("7");
            // Modified is set by hand here, since nothing else in this test marks the control as
            // modified.
            _text.Modified = true; // as the DTM's answer to the new value maps it
            Assert.Contains("Value", changed);
            Assert.Equal(ParameterState.Changed, _root.StatusArea.ParameterState);
            Assert.Equal(ParameterState.Valid, _root.StatusArea.ParameterState); // IsUiClosable saves

            _text.ApplyValueFromString("11");
            // 11 lies above the validator's maximum of 10, so the control turns invalid and the
            // status area reports errors.
            Assert.False(_text.Valid);
            Assert.Equal(ParameterState.ChangedAndErrorsDetected, _root.StatusArea.ParameterState);
            Assert.Equal(ParameterState.Invalid, _root.StatusArea.ParameterState); // IsUiClosable discards
        }

        [Fact]
        public void ActivatingNavigationElementWithAutoNavigateSelectsItsView()
        {
            string viewWhenRaised = null;
            // Reads the current view inside the handler, so the assertion proves the view was
            // already selected when the event fired.
            _root.Navigation.NavigationElementActivated += (s, e) => viewWhenRaised = _root.ApplicationArea.CurrentViewId;
            _root.AutoNavigate = true;

            _root.Navigation.RootElements[0].Activate();

            Assert.Equal("General", _root.ApplicationArea.CurrentViewId);
            Assert.Equal("General", viewWhenRaised);
        }

        [Fact]
        public void FindControlsByTagSearchesInsideTabs()
        {
            // "P1" sits in tab "Ip" inside "General", so the search has to descend through both
            // levels of views.
            Assert.Equal(new ControlViewModel[] { _text }, _root.ApplicationArea.FindControlsByTag("P1"));
        }

        [Fact]
        public void RangeValidatorsAcceptBoundsAndRefuseOutside()
        {
            var signed = new ValidatorNumericRangeSigned(-5, 5);
            // Both range validators treat their bounds as inclusive: -5 and 5 pass, while -6, 6
            // and non-numeric text fail.
            Assert.True(signed.IsValid("-5") && signed.IsValid("5"));
            Assert.False(signed.IsValid("-6") || signed.IsValid("6") || signed.IsValid("x"));

            var real = new ValidatorNumericRangeDouble(0.5, 1.5);
            Assert.True(real.IsValid("0.5") && real.IsValid("1.5"));
            // 0.49 and 1.51 lie just outside the 0.5..1.5 range, so values outside the bounds fail
            // even by a hundredth.
            Assert.False(real.IsValid("0.49") || real.IsValid("1.51"));
        }
    }
}
