/*
 * Carries the activated navigation element to NavigationElementActivated handlers;
 * NavigationViewModel.OnElementActivated raises it after any AutoNavigate view switch.
 */
using System;

namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    /// <summary>
    /// Names the activated navigation element.
    /// </summary>
    public class NavigationElementActivatedEventArgs : EventArgs
    {
        public NavigationElementActivatedEventArgs(NavigationElementViewModel element)
        {
            Element = element;
        }

        public NavigationElementViewModel Element { get; }
    }
}
