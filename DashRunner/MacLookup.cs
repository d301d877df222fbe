/*
 * Pairs a macPrefix string with a macMfg string, both starting empty.
 */
namespace DashRunner {
    public class MacLookup {
        public MacLookup () {
            macPrefix = "";
            macMfg = "";
        }

        public string macPrefix { get; set; }
        public string macMfg { get; set; }
    }
}
