/*
 * Describes one popup: title, description, priority, an ordered list of command buttons, the index
 * of the default command, and an optional prefab that overrides the manager's default.
 * PopupManager reads these fields and uses Equals to avoid queuing duplicates.
 */
using System.Collections.Generic;
using BelmeZa;
using UnityEngine;

public class PopupData
{
    public const string TAG_NONE = "none";
    public const string TAG_DONE = "done";
    public const string TAG_CANCEL = "cancel";
    
    public PopupData()
    {
        Title = string.Empty;
        Description = string.Empty;
        CommandList = new List<PopupCommand>();
        Priority = EPopupPriority.NORMAL;

        DefaultCommand = 0;
    }

    public RData PopupPrefab { get; set; }

    public EPopupPriority Priority { get; set; }

    public string Title { get; set; }

    public string Description { get; set; }

    public List<PopupCommand> CommandList { get; set; }

    public int DefaultCommand { get; set; }

    public void AddCommand(string aButtonLabel, System.Action aAction, string aTag)
    {
        // A command counts as a duplicate only when both the label and the delegate are equal.
        // Delegate equality compares target and method, so the same label with a different action
        // is still added.
        PopupCommand findDuplicateCommand = CommandList.Find(aData => (aData.ButtonLabel == aButtonLabel) && (aData.Command  == aAction));

        if (findDuplicateCommand != null)
            return;

        CommandList.Add(new PopupCommand { Command = aAction, ButtonLabel = aButtonLabel, Tag = aTag });
    }

    public override string ToString()
    {
        return string.Format("[Title:{0}, Content:{1}, Commands:{2}", Title, Description, CommandList);
    }

    public void Dispose()
    {
        CommandList = null;
    }

    /// <summary>
    /// Commands and prefab are not compared, so popups that differ only in their buttons count as
    /// equal.
    /// </summary>
    public bool Equals(PopupData aPopupData)
    {
        return (Title == aPopupData.Title) && (Description == aPopupData.Description) && (Priority == aPopupData.Priority)
               && (DefaultCommand == aPopupData.DefaultCommand);
    }

    public class PopupCommand
    {
        public System.Action Command;
        public string ButtonLabel;
        public string Tag;
    }
}
