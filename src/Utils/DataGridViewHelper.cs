using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

namespace TorvoVo.Utils
{
    /// <summary>
    /// Makes a data-bound DataGridView behave under Mono as under .NET where code relies on it.
    /// </summary>
    public static class DataGridViewHelper
    {
        /// <summary>
        /// .NET raises DataBindingComplete after every change of the bound list (a row added,
        /// changed or deleted, a new filter); Mono's grid raises it only when it binds its data
        /// source. On Mono this raises it for those later changes too, once the grid has updated
        /// its rows (Mono's grid does that after the change is reported): the changes reported
        /// until the next message are raised once, as ItemAdded when a row was added among them.
        /// Does nothing on .NET.
        /// </summary>
        public static void RaiseBindingCompleteOnListChanges(DataGridView grid)
        {
            if (Type.GetType("Mono.Runtime") == null)
            {
                return;
            }

            MethodInfo raise = typeof(DataGridView).GetMethod("OnDataBindingComplete", BindingFlags.NonPublic | BindingFlags.Instance);
            CurrencyManager manager = null;
            ListChangedType? pending = null;
            ListChangedEventHandler listChanged = (sender, e) =>
            {
                if (!grid.IsHandleCreated)
                {
                    return;
                }
                if (pending == null)
                {
                    grid.BeginInvoke(new Action(() =>
                    {
                        ListChangedType type = pending.Value;
                        pending = null;
                        if (!grid.IsDisposed)
                        {
                            raise.Invoke(grid, new object[] { new DataGridViewBindingCompleteEventArgs(type) });
                        }
                    }));
                }
                if (pending != ListChangedType.ItemAdded)
                {
                    pending = e.ListChangedType;
                }
            };

            // Mono raises the event when it binds: the list's manager is known then.
            grid.DataBindingComplete += (sender, e) =>
            {
                CurrencyManager current = grid.DataSource == null ? null : grid.BindingContext[grid.DataSource, grid.DataMember] as CurrencyManager;
                if (current != manager)
                {
                    if (manager != null)
                    {
                        manager.ListChanged -= listChanged;
                    }
                    manager = current;
                    if (manager != null)
                    {
                        manager.ListChanged += listChanged;
                    }
                }
            };
        }
    }
}
