using System;
using System.Collections.Generic;
using C2HtmlEditor.Common.Commands;
using Common;
using FluentUI;

namespace C2HtmlEditor.Common
{
    /// <summary>
    /// The dynamic-field menu of a ribbon button: a sub-menu per group of prototypes, then an item per
    /// prototype whose Tag is the command that inserts it.
    /// </summary>
    public static class CPlaceholdersPopupBuilder2
    {
        public static RibbonItem[] Create(IPlaceholdersPrototypes prototypes, EventHandler onClick)
        {
            List<RibbonItem> items = new List<RibbonItem>();
            if (prototypes == null)
            {
                return items.ToArray();
            }
            foreach (IPlaceholdersPrototypes group in prototypes.SubContainers)
            {
                RibbonButton groupButton = new RibbonButton();
                groupButton.Text = group.Name;
                groupButton.DropDownItems.AddRange(Create(group, onClick));
                items.Add(groupButton);
            }
            foreach (IPlaceholderDesc prototype in prototypes)
            {
                RibbonButton button = new RibbonButton();
                button.Text = prototype.DisplayName;
                button.Tag = new CCmdInsertPlaceholder(prototype);
                button.Click += onClick;
                items.Add(button);
            }
            return items.ToArray();
        }
    }
}
