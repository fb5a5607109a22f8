/*
 * Tests run the launcher's entry point in-process with no arguments, point REPORTS_DIR at a fresh
 * temporary folder and capture console output. They then check the config.ini beside the test
 * binaries and a report file named by machine and user. Each test writes or deletes config.ini
 * first, and the tests share that file.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace Launcher {
    public class ProgramTests {
        string config = Path.Combine(AppContext.BaseDirectory, "config.ini");
        /// <summary>
        /// The trailing slash matters because Report joins paths by plain concatenation. xUnit
        /// builds a new instance per test, so each test gets its own folder.
        /// </summary>
        string reports = Directory.CreateTempSubdirectory().FullName + "/";
        string Report => reports + Environment.MachineName + "." + Environment.UserName + ".json";

        string Run() {
            Environment.SetEnvironmentVariable("REPORTS_DIR", reports);
            var output = new StringWriter();
            Console.SetOut(output);
            try {
                // The entry point gets an empty argument array. Exceptions thrown inside it arrive
                // wrapped as TargetInvocationException.
                typeof(AppConfig).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
            } catch (TargetInvocationException) {
                // Console.ReadKey() throws after "Error: " when input is redirected.
            }
            return output.ToString();
        }

        [Fact]
        public void FirstRunWritesDefaultConfigAndLocalReport() {
            File.Delete(config);
            Assert.StartsWith("Successfully at ", Run());
            var text = File.ReadAllText(config);
            Assert.Contains("\nUserType=Local", text);
            Assert.Contains("\nExe=", text);
            Assert.Equal("Local", File.ReadAllText(Report));
        }

        [Fact]
        public void ConfiguredRunReportsUserType() {
            // The comment line and the unrelated Color key sit around UserType, yet the report
            // must hold only Domain.
            File.WriteAllText(config, "#comment\nUserType=Domain\nColor=Red\n");
            Assert.StartsWith("Successfully at ", Run());
            Assert.Equal("Domain", File.ReadAllText(Report));
        }

        [Fact]
        public void LineWithoutEqualsIsAnError() {
            // A line with no '=' must make the run print "Error: " and leave no report behind.
            File.WriteAllText(config, "UserType\n");
            Assert.StartsWith("Error: ", Run());
            Assert.False(File.Exists(Report));
        }
    }
}
