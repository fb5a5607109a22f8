/*
 * Holds the settings that Program fills from config.ini by property name.
 */
using System.Collections.Generic;

namespace Launcher {
    public class AppConfig {
        public string UserType { get; set; }
        public List<string> Exe { get; set; }
    }
}
