/*
 * Gives the mission map a single point, reached through the static instance, that returns a popup
 * of a given type. A popup is built by the factory registered for its type the first time it is
 * asked for, then cached and returned again. If Unity has destroyed a cached popup, it is built
 * again.
 */
using System;
using System.Collections.Generic;
using DRADELOR.UI;
using UnityEngine;

namespace DRADELOR.MissionMap
{
    /// <summary>The mission map's popups, each made on first use and reused while the scene lives.</summary>
    public class MissionPopupLocator : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake and null before that; when several locators wake, the last one wins.
        /// </summary>
        public static MissionPopupLocator instance { get; private set; }

        /// <summary>
        /// Only the types listed here can be requested: Get for any other type throws
        /// KeyNotFoundException.
        /// </summary>
        readonly Dictionary<Type, Func<UIPopup>> factories = new Dictionary<Type, Func<UIPopup>> {
            { typeof(MissionFriendPopup), MissionFriendPopup.Create },
        };
        readonly Dictionary<Type, UIPopup> popups = new Dictionary<Type, UIPopup>();

        void Awake()
        {
            instance = this;
        }

        public T Get<T>() where T : UIPopup
        {
            UIPopup popup;
            // The == null test also catches a popup Unity has destroyed, so a new one replaces it.
            if (!popups.TryGetValue(typeof(T), out popup) || popup == null) popups[typeof(T)] = popup = factories[typeof(T)]();
            // The cast works only because each factory returns the type it is keyed under.
            return (T)popup;
        }
    }
}
