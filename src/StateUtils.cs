/*
 * Each PreserveState overload writes one control's value into a page's state dictionary under the
 * control's Name, and the matching RestoreState reads it back, using the supplied default when the
 * key is absent. Text boxes keep their text, sliders their double value and date pickers their
 * ValueString, which RestoreState turns back into a date with Convert.ToDateTime under the current
 * culture.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Microsoft.Phone.Controls;

namespace MortgageCalculatorPro
{
    // Keeps the values of a page's controls in its State, under each control's name, across tombstoning
    public static class StateUtils
    {
        public static void PreserveState(IDictionary<string, object> state, TextBox textBox)
        {
            state[textBox.Name] = textBox.Text;
        }

        public static void PreserveState(IDictionary<string, object> state, Slider slider)
        {
            state[slider.Name] = slider.Value;
        }

        public static void PreserveState(IDictionary<string, object> state, DatePicker datePicker)
        {
            state[datePicker.Name] = datePicker.ValueString;
        }

        public static void RestoreState(IDictionary<string, object> state, TextBox textBox, string defaultValue)
        {
            textBox.Text = GetValue(state, textBox.Name, defaultValue);
        }

        public static void RestoreState(IDictionary<string, object> state, Slider slider, double defaultValue)
        {
            slider.Value = GetValue(state, slider.Name, defaultValue);
        }

        public static void RestoreState(IDictionary<string, object> state, DatePicker datePicker, string defaultValue)
        {
            datePicker.Value = Convert.ToDateTime(GetValue(state, datePicker.Name, defaultValue));
        }

        private static T GetValue<T>(IDictionary<string, object> state, string name, T defaultValue)
        {
            object value;
            if (state.TryGetValue(name, out value))
                return (T)value;
            return defaultValue;
        }
    }
}
