using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TeklaForm.Tests
{
    /// <summary>
    /// Points the Tekla stand-in at a model file and gives each test its own output folder.
    /// </summary>
    internal static class Sample
    {
        public static readonly string SampleModel = Path.GetFullPath(Path.Combine(
            AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "stubs", "Tekla", "SampleModel.xml"));

        /// <summary>Loads the model afresh, so a selection changed by an earlier test is gone.</summary>
        public static void Open(string model = null)
        {
            Environment.SetEnvironmentVariable("TEKLA_MODEL", null);
            new Tekla.Structures.Model.Model().GetConnectionStatus();
            Environment.SetEnvironmentVariable("TEKLA_MODEL", model ?? SampleModel);
        }

        public static string TestModel(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Models", name);
        }

        public static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "teklaform-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}
