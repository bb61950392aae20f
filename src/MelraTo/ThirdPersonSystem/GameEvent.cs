/*
 * Pairs an event name with a GameAction delegate, which takes the acting GameObject and one
 * untyped parameter.
 */
using UnityEngine;

namespace MelraTo.ThirdPersonSystem
{
    public delegate void GameAction(GameObject obj, object parameter);

    public class GameEvent
    {
        public string EventName;
        public GameAction ExecuteEvent;

        public GameEvent(string eventName, GameAction action)
        {
            EventName = eventName;
            ExecuteEvent = action;
        }
    }
}
