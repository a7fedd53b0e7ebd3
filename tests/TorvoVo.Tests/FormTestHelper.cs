using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using TorvoVo.DataModel;
using TorvoVo.Resources;
using TorvoVo.subgraphing;

namespace TorvoVo.Tests
{
    /// <summary>
    /// What the tests of the program's forms share: answering the modal dialogs a command opens,
    /// running the message loop, finding controls and reaching a form's private parts.
    /// </summary>
    internal static class FormTestHelper
    {
        /// <summary>
        /// Runs body; each modal dialog opened meanwhile is given to answer and then accepted with
        /// its accept button, if it has one.
        /// </summary>
        public static void Answering(Action<Form> answer, Action body)
        {
            List<Form> answered = new List<Form>();
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !answered.Contains(f)).ToList())
                {
                    answered.Add(dialog);
                    answer(dialog);
                    (dialog.AcceptButton as Button)?.PerformClick();
                }
            };
            timer.Start();
            try
            {
                body();
            }
            finally
            {
                timer.Dispose();
            }
        }

        /// <summary>Runs the message loop until done or a minute has passed; returns done.</summary>
        public static bool Pump(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddMinutes(1);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return done();
        }

        public static IEnumerable<Control> AllControls(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(AllControls(c)));
        }

        public static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        public static void Call(object target, string method, params object[] args)
        {
            target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }

        /// <summary>
        /// Gives every shown property still "not filled" a value: the first choice after "not
        /// filled" of its selection, as the property panel offers it, or 1.
        /// </summary>
        public static void Fill(APUData data)
        {
            foreach (PropertyDataStruct property in data.GetType().GetProperties().Select(p => p.GetValue(data)).OfType<PropertyDataStruct>())
            {
                if (property.propertyVisible && (strings.NoData == property.propertyValue || strings.NoData == property.PropertyValueDescription))
                {
                    property.propertyValue = property.typeNamesSource?.Count > 1 ? property.typeNamesSource.Keys.ElementAt(1)
                        : property.enumType == null ? "1" : Enum.GetName(property.enumType, 1);
                }
            }
            if (data is ProteusUnitData unitData)
            {
                unitData.afsluiterBufferen.propertyValue = ((int)TAfsluiterSet.GeenAfvoer).ToString();
                unitData.afsluiterDoorstromen.propertyValue = ((int)TAfsluiterSet.GeenAfvoer).ToString();
            }
        }
    }
}
