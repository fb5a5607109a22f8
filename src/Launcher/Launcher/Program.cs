/*
 * Loads key=value settings from config.ini beside the executable, writing a default file first
 * when none exists, and fills an AppConfig by matching keys to property names. It then writes
 * UserType to a per-machine, per-user report file and prints a timestamp.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Launcher {
    class Program {
        static void Main(string[] args) {
            try {
                string configFile = AppDomain.CurrentDomain.BaseDirectory + "//config.ini";
                if (!File.Exists(configFile)) {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine("#UserType can be Local or Domain");
                    sb.AppendLine("UserType=Local");
                    sb.AppendLine("#Exe full path and separated by comma");
                    sb.AppendLine("Exe=C:\\Windows\\System32\\notepad.exe,C:\\Windows\\System32\\calculator.exe");
                    File.WriteAllText(configFile, sb.ToString());
                }
                var lines = File.ReadAllLines(configFile);
                var appConfig = new AppConfig();
                foreach (var line in lines) {
                    // Lines beginning with '#' are comments and are skipped.
                    if (!line.StartsWith("#")) {
                        var lineSplit = line.Trim().Split('=');
                        // Keys must match a property name exactly, case included; unknown keys are
                        // ignored.
                        var prop = appConfig.GetType().GetProperty(lineSplit[0]);
                        if (prop != null) {
                            // List properties take the value split on commas, so "a.exe,b.exe"
                            // gives two entries; other types go through Convert.ChangeType.
                            prop.SetValue(appConfig, prop.PropertyType == typeof(List<string>) ? new List<string>(lineSplit[1].Split(',')) : Convert.ChangeType(lineSplit[1], prop.PropertyType), null);
                        }
                    }
                }
                // REPORTS_DIR is concatenated directly with the file name, so it needs a trailing
                // separator.
                File.WriteAllText((Environment.GetEnvironmentVariable("REPORTS_DIR") ?? @"\\10.1.10.3\shared\soft\reports\") + Environment.MachineName + "." + Environment.UserName + ".json", appConfig.UserType);
                Console.WriteLine("Successfully at " + DateTime.Now.ToString("yyyy-MMM-dd H:mm:ss.F"));
            } catch (Exception ex) {
                Console.WriteLine("Error: " + ex.Message);
                // Waits for a key so the error stays visible.
                Console.ReadKey();
            }
        }
    }
}
