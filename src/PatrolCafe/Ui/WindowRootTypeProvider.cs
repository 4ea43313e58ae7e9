/*
 * Chooses the scene root that a window controller's view goes under. Settings, HUD, tutorial
 * fader, dialog, loader and statistics controllers go to their own roots, and every other type
 * goes to the general windows root.
 */
using Assets.Scripts.Ui;
using System;
using System.Collections.Generic;

using UnityEngine;

namespace PatrolCafe.Ui
{
    public static class WindowRootTypeProvider
    {
        static readonly Dictionary<Type, WindowRoots> _windowRoots = new Dictionary<Type, WindowRoots>()
        {
            { typeof(ParentalWindowController), WindowRoots.Settings },

            { typeof(SettingsWindowController), WindowRoots.Settings },
            { typeof(OfferWindowController), WindowRoots.Settings },

            { typeof(CafeHudWindowController), WindowRoots.Hud },
            { typeof(TutorialFaderWindowController), WindowRoots.TutorialFader },
            { typeof(DialogWindowController), WindowRoots.Dialogs },

            { typeof(LoadingWindowController), WindowRoots.Loader },
            { typeof(TechnicalStatisticsController), WindowRoots.TechnicalStatistics }
        };

        public static WindowRoots GetRootType<TWindowController>()
            where TWindowController : IWindowController
        {
            var type = typeof(TWindowController);
            // Unlisted types fall back to Windows instead of throwing, unlike the prefab name
            // lookup.
            return _windowRoots.ContainsKey(type)
                ? _windowRoots[typeof(TWindowController)]
                : WindowRoots.Windows;
        }
    }
}
