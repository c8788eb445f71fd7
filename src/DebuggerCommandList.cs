/*
 * Holds named debugger buttons, each pairing a label with an action; the constructor fills the
 * list once.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class DebuggerCommandList
{
    public List<DebuggerCommands.Button> buttons = new List<DebuggerCommands.Button>();

    public DebuggerCommandList()
    {
        // Restarting reloads the scene at build index 0.
        AddButton("Restart Game", () => Application.LoadLevel(0));
        AddButton("Delete PP", () => PPs.CleanAll());
    }
    void AddButton(string name, Action action) {
        buttons.Add(new DebuggerCommands.Button(name, action));
    }
}
