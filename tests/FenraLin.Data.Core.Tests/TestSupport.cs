using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Reflection;
using FenraLin.Data.Core.Driver;
using FenraLin.Data.Core.Interfaces;
using Microsoft.CSharp;

namespace FenraLin.Data.Core.Tests
{
    internal static class TestSupport
    {
        private static readonly FieldInfo Current = typeof(DataManagerDriver).GetField("dataManager", BindingFlags.NonPublic | BindingFlags.Static);

        /// <summary>The active manager, read without starting the automatic setup.</summary>
        public static IDataManager Peek()
        {
            return (IDataManager)Current.GetValue(null);
        }

        /// <summary>Loads an assembly with a type whose base class is in an assembly that is gone.</summary>
        public static void LoadAssemblyWithUnloadableType()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string gone = Path.Combine(folder, "Gone.dll"), broken = Path.Combine(folder, "Broken.dll");
            var compiler = new CSharpCodeProvider();
            compiler.CompileAssemblyFromSource(new CompilerParameters { OutputAssembly = gone }, "public class Base { }");
            compiler.CompileAssemblyFromSource(new CompilerParameters(new[] { gone }, broken), "public class Derived : Base { }");
            File.Delete(gone);
            Assembly.LoadFrom(broken);
        }

        /// <summary>Disposes the active manager; one that cannot dispose is dropped.</summary>
        public static void DisposeCurrent()
        {
            try
            {
                Peek()?.Dispose();
            }
            catch (Exception)
            {
            }
            finally
            {
                Current.SetValue(null, null);
            }
        }
    }
}
