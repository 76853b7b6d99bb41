/*
 * Builds NLog loggers named by the type's full or short name, optionally preceded by a global
 * Prefix and followed by a per-call suffix, each joined with a dot unless one is already present.
 * For example, Prefix "App", type Elronex.Library.ByteBuffer and suffix "Rx" give
 * "App.Elronex.Library.ByteBuffer.Rx". Prefix and UseFullName are read when a logger is requested,
 * so loggers fetched earlier keep their old names.
 */
using System;
using NLog;

namespace Elronex.Library {
    public static class NLogManager {
        static NLogManager() {
            UseFullName = true;
        }

        public static Logger GetLogger(Type type) {
            return GetLogger(type, null);
        }

        public static Logger GetLogger(Type type, string suffix) {
            return LogManager.GetLogger(GetLoggerName(type, suffix));
        }

        public static bool UseFullName { get; set; }
        public static string Prefix { get; set; }

        private static string GetLoggerName(Type type, string suffix) {
            string typeName = UseFullName ? type.FullName : type.Name;
            typeName = string.IsNullOrWhiteSpace(Prefix) ? typeName : GetPrefix(Prefix) + typeName;
            return string.IsNullOrWhiteSpace(suffix) ? typeName : typeName + GetSuffix(suffix);
        }

        private static string GetPrefix(string prefix) {
            if (string.IsNullOrWhiteSpace(prefix)) {
                return null;
            }
            return prefix.EndsWith(".") ? prefix : prefix + ".";
        }

        private static string GetSuffix(string suffix) {
            if (string.IsNullOrWhiteSpace(suffix)) {
                return null;
            }
            return suffix.StartsWith(".") ? suffix : "." + suffix;
        }
    }
}
