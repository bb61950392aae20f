/*
 * Keeps a static registry of GameEvent handlers keyed by name. AddEvent attaches a GameAction to
 * the entry with that name or creates a new entry. ExecuteEvent passes a target and parameter to
 * every entry whose name matches.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelraTo.ThirdPersonSystem
{
    public class GlobalEvents : MonoBehaviour
    {
        public static List<GameEvent> gameEvents = new List<GameEvent>();

        private void OnDestroy()
        {
            // Replaces the static list when this component is destroyed, so handlers registered by
            // old objects are not invoked later.
            gameEvents = new List<GameEvent>();
        }

        public static void ExecuteEvent(string EventName, GameObject target, object parameter)
        {
            foreach (GameEvent Event in gameEvents)
            {
                if (Event.EventName == EventName)
                    Event.ExecuteEvent(target, parameter);
            }
        }

        public static void AddEvent(string EventName, GameAction action)
        {

            foreach (GameEvent Event in gameEvents)
            {
                if (Event.EventName == EventName)
                {
                    Event.ExecuteEvent += action;
                    return;
                }
            }

            gameEvents.Add(new GameEvent(EventName, action));
        }
    }
}
