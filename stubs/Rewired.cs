// Stand-in for Rewired (input), with its namespaces Rewired.UI.ControlMapper and RewiredConsts.
// It reads no device: the host (the start program or a test) presses buttons and moves axes
// through the static hooks on ReInput, and every player reads that one shared state. A press or
// release made between frames shows as GetButtonDown or GetButtonUp during the next frame only.
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
    public enum ControllerType { Keyboard, Mouse, Joystick }

    public class Controller
    {
        public Controller(ControllerType type) { this.type = type; }

        public ControllerType type { get; private set; }
    }

    public class Keyboard : Controller
    {
        public Keyboard() : base(ControllerType.Keyboard) { }
    }

    public class Joystick : Controller
    {
        public Joystick() : base(ControllerType.Joystick) { }
    }

    public class InputAction
    {
        public InputAction(int id, string name) { this.id = id; this.name = name; }

        public int id { get; private set; }
        public string name { get; private set; }
    }

    /// <summary>One binding: the name of the key, button or stick bound to an action.</summary>
    public class ActionElementMap
    {
        public ActionElementMap(int actionId, string elementIdentifierName)
        {
            this.actionId = actionId;
            this.elementIdentifierName = elementIdentifierName;
        }

        public int actionId { get; private set; }
        public string elementIdentifierName { get; private set; }
    }

    public static class ReInput
    {
        class ButtonState
        {
            public bool held;
            public int downFrame = -1;
            public int upFrame = -1;
        }

        // The actions the scripts name, in id order, with the default keyboard-and-mouse and
        // joystick bindings.
        static readonly string[] actionNames = { "Kick", "Tackle", "Pause", "Sprint", "DashLeft", "DashRight", "MoveHorizontal", "MoveVertical", "RSHorizontal", "RSVertical", "MouseHoriz", "MouseVert" };
        static readonly string[] keyboardNames = { "Space", "F", "Escape", "Left Shift", "Q", "E", "D", "W", "Right Arrow", "Up Arrow", "Mouse Horizontal", "Mouse Vertical" };
        static readonly string[] joystickNames = { "Action Bottom Row 1", "Action Top Row 1", "Start", "Right Trigger +", "Left Shoulder 1", "Right Shoulder 1", "Left Stick X", "Left Stick Y", "Right Stick X", "Right Stick Y", "Right Stick X", "Right Stick Y" };

        static readonly Dictionary<string, ButtonState> buttons = new Dictionary<string, ButtonState>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly PlayerHelper playerHelper = new PlayerHelper();
        static readonly MappingHelper mappingHelper = new MappingHelper();
        static ControllerType lastActive = ControllerType.Keyboard;

        public static PlayerHelper players { get { return playerHelper; } }
        public static MappingHelper mapping { get { return mappingHelper; } }

        /// <summary>Host side: presses (true) or releases (false) the button bound to an action.
        /// The change shows from the next frame (Time.frameCount + 1): GetButtonDown or GetButtonUp
        /// is true for that one frame, GetButton while the button is held.</summary>
        public static void SetButton(string action, bool down)
        {
            ButtonState s;
            if (!buttons.TryGetValue(action, out s)) { s = new ButtonState(); buttons[action] = s; }
            if (s.held == down) return;
            s.held = down;
            if (down) s.downFrame = Time.frameCount + 1;
            else s.upFrame = Time.frameCount + 1;
        }

        /// <summary>Host side: sets the value GetAxis gives for an action (-1 to 1) until changed.</summary>
        public static void SetAxis(string action, float value) { axes[action] = value; }

        /// <summary>Host side: the controller the player used last (keyboard until set).</summary>
        public static void SetLastActiveController(ControllerType type) { lastActive = type; }

        /// <summary>Host side: releases every button, zeroes every axis, makes the keyboard the last
        /// active controller again.</summary>
        public static void Reset()
        {
            buttons.Clear();
            axes.Clear();
            lastActive = ControllerType.Keyboard;
        }

        internal static ControllerType LastActive { get { return lastActive; } }

        internal static bool Button(string action)
        {
            ButtonState s;
            if (!buttons.TryGetValue(action, out s)) return false;
            // A press and release between two frames still counts as held in the frame of its Down.
            return s.held || s.downFrame == Time.frameCount;
        }

        internal static bool ButtonDown(string action)
        {
            ButtonState s;
            return buttons.TryGetValue(action, out s) && s.downFrame == Time.frameCount;
        }

        internal static bool ButtonUp(string action)
        {
            ButtonState s;
            return buttons.TryGetValue(action, out s) && s.upFrame == Time.frameCount;
        }

        internal static float Axis(string action)
        {
            if (Button(action)) return 1;
            float v;
            return axes.TryGetValue(action, out v) ? v : 0;
        }

        internal static int ActionId(string name) { return System.Array.IndexOf(actionNames, name); }

        internal static string ElementName(Controller controller, int actionId)
        {
            if (controller == null || actionId < 0 || actionId >= actionNames.Length) return null;
            return controller.type == ControllerType.Joystick ? joystickNames[actionId] : keyboardNames[actionId];
        }

        public class PlayerHelper
        {
            readonly Dictionary<int, Player> all = new Dictionary<int, Player>();

            /// <summary>The same Player object each time for an id; all players read the same input.</summary>
            public Player GetPlayer(int playerId)
            {
                Player p;
                if (!all.TryGetValue(playerId, out p)) { p = new Player(playerId); all[playerId] = p; }
                return p;
            }
        }

        public class MappingHelper
        {
            /// <summary>The action with this name, or null for a name that is not an action.</summary>
            public InputAction GetAction(string actionName)
            {
                int id = ActionId(actionName);
                return id < 0 ? null : new InputAction(id, actionName);
            }
        }
    }

    public class Player
    {
        readonly ControllerHelper helper = new ControllerHelper();

        public Player(int id) { this.id = id; }

        public int id { get; private set; }
        public ControllerHelper controllers { get { return helper; } }

        public bool GetButton(string actionName) { return ReInput.Button(actionName); }
        public bool GetButtonDown(string actionName) { return ReInput.ButtonDown(actionName); }
        public bool GetButtonUp(string actionName) { return ReInput.ButtonUp(actionName); }

        /// <summary>1 while the action's button is held, otherwise the axis value the host set (0 if none).</summary>
        public float GetAxis(string actionName) { return ReInput.Axis(actionName); }

        /// <summary>One keyboard, one mouse and one joystick, always attached.</summary>
        public class ControllerHelper
        {
            readonly Keyboard keyboard = new Keyboard();
            readonly Controller mouse = new Controller(ControllerType.Mouse);
            readonly List<Joystick> joysticks = new List<Joystick> { new Joystick() };
            readonly MapHelper mapHelper = new MapHelper();

            public Keyboard Keyboard { get { return keyboard; } }
            public IList<Joystick> Joysticks { get { return joysticks; } }
            public MapHelper maps { get { return mapHelper; } }

            public Controller GetLastActiveController()
            {
                switch (ReInput.LastActive)
                {
                    case ControllerType.Joystick: return joysticks[0];
                    case ControllerType.Mouse: return mouse;
                    default: return keyboard;
                }
            }

            public class MapHelper
            {
                /// <summary>The default binding of the action on that controller (joystick map for a
                /// joystick, keyboard-and-mouse map otherwise), or null for an unknown action.</summary>
                public ActionElementMap GetFirstElementMapWithAction(Controller controller, int actionId, bool skipDisabledMaps)
                {
                    string element = ReInput.ElementName(controller, actionId);
                    return element == null ? null : new ActionElementMap(actionId, element);
                }
            }
        }
    }
}

namespace Rewired.UI.ControlMapper
{
    /// <summary>The rebinding screen: only remembers whether it is open.</summary>
    public class ControlMapper : MonoBehaviour
    {
        public bool isOpen;

        public void Open() { isOpen = true; }
        public void Close(bool save) { isOpen = false; }
    }
}

namespace RewiredConsts
{
    /// <summary>Placeholder: the scripts only import this namespace and use nothing from it.</summary>
    public static class RewiredConstsPlaceholder { }
}
