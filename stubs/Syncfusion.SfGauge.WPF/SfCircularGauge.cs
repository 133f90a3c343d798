// Stand-in for Syncfusion's circular gauge, which no registry here serves. It draws no dial: it
// shows the EndValue of each of its ranges as a number, updated whenever it is set.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Syncfusion.UI.Xaml.Gauges
{
    public class SfCircularGauge : ContentControl
    {
        public Collection<CircularScale> Scales { get; } = new Collection<CircularScale>();

        /// <summary>
        /// Runs once the XAML has filled the scales and their ranges.
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            StackPanel anzeige = new StackPanel { VerticalAlignment = VerticalAlignment.Center };
            foreach (CircularScale scale in Scales)
            {
                foreach (CircularRange range in scale.Ranges)
                {
                    TextBlock wert = new TextBlock { FontSize = 32, HorizontalAlignment = HorizontalAlignment.Center };
                    wert.SetBinding(TextBlock.TextProperty, new Binding("EndValue") { Source = range, StringFormat = "{0:0} %" });
                    anzeige.Children.Add(wert);
                }
            }
            Content = anzeige;
        }
    }

    public class CircularScale
    {
        public double StartValue { get; set; }
        public double EndValue { get; set; }
        public Collection<CircularRange> Ranges { get; } = new Collection<CircularRange>();
    }

    public class CircularRange : DependencyObject
    {
        public static readonly DependencyProperty EndValueProperty =
            DependencyProperty.Register("EndValue", typeof(double), typeof(CircularRange));

        public double StartValue { get; set; }

        public double EndValue
        {
            get { return (double)GetValue(EndValueProperty); }
            set { SetValue(EndValueProperty, value); }
        }
    }
}
