using System;
using System.Reflection;
using FenraLin.Data.Core.Driver;
using FenraLin.Data.Core.Interfaces;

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
