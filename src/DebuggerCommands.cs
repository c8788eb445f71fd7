using UnityEngine;
using System;

/// <summary>
/// The debugger's commands, each on an object of its own name; a tap on one runs it.
/// </summary>
public class DebuggerCommands : MonoBehaviour
{
    public class Button
    {
        public readonly string name;
        public readonly Action action;

        public Button(string name, Action action)
        {
            this.name = name;
            this.action = action;
        }
    }

    class Command : MonoBehaviour
    {
        public Action action;

        void OnMouseUpAsButton()
        {
            action();
        }
    }

    void Awake()
    {
        foreach (Button button in new DebuggerCommandList().buttons)
        {
            GameObject commandObject = new GameObject(button.name);
            commandObject.transform.parent = transform;
            commandObject.AddComponent<Command>().action = button.action;
        }
    }
}
