using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Abt.Controls.SciChart.Visuals.Axes;

[assembly: AssemblyVersion("1.0.0")]
