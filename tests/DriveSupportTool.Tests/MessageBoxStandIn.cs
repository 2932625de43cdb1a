using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.Loader;

namespace DriveSupportTool.Tests
{
    /// <summary>
    /// ParserFile calls System.Windows.Forms.MessageBox.Show(string), and the JIT loads that assembly before any of
    /// the method runs. Without the desktop framework, this supplies a minimal one that records the text instead.
    /// </summary>
    public static class MessageBoxStandIn
    {
        public static readonly List<string> Shown = new List<string>();
        private static bool installed;
        private static Assembly built;

        /// <summary>True when the stand-in is in use, that is when the real assembly is not there.</summary>
        public static bool Active { get; private set; }

        public static void Record(string text) { Shown.Add(text); }

        public static void Install()
        {
            if (installed) return;
            installed = true;
            AssemblyLoadContext.Default.Resolving += (context, name) => name.Name == "System.Windows.Forms" ? Build(context) : null;
            Type.GetType("System.Windows.Forms.MessageBox, System.Windows.Forms");
        }

        private static Assembly Build(AssemblyLoadContext context)
        {
            if (built != null) return built; // asked again for each differently versioned reference
            var ab = new PersistedAssemblyBuilder(new AssemblyName("System.Windows.Forms"), typeof(object).Assembly);
            ModuleBuilder mb = ab.DefineDynamicModule("System.Windows.Forms");
            EnumBuilder result = mb.DefineEnum("System.Windows.Forms.DialogResult", TypeAttributes.Public, typeof(int));
            result.DefineLiteral("None", 0);
            TypeBuilder box = mb.DefineType("System.Windows.Forms.MessageBox", TypeAttributes.Public | TypeAttributes.Abstract | TypeAttributes.Sealed);
            ILGenerator il = box.DefineMethod("Show", MethodAttributes.Public | MethodAttributes.Static, result.CreateType(), new[] { typeof(string) }).GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Call, typeof(MessageBoxStandIn).GetMethod(nameof(Record)));
            il.Emit(OpCodes.Ldc_I4_0);
            il.Emit(OpCodes.Ret);
            box.CreateType();
            var image = new MemoryStream();
            ab.Save(image);
            image.Position = 0;
            Active = true;
            return built = context.LoadFromStream(image);
        }
    }
}
