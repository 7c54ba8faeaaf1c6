using System;
using System.Diagnostics;
using System.Linq;
using FilteredLogger.Config;
using FilteredLogger.Output;

namespace FilteredLogger {
    public class Logger {
        ILoggerConfig config;
        ILoggerOutput output;

        public Logger() {
            Config = new DefaultConfig();
        }

        public ILoggerConfig Config {
            get => config;
            set {
                config = value;
                output = (ILoggerOutput)Activator.CreateInstance(value.CurrentBuildFilterSettings.OutputProviderType);
            }
        }

        public void Log(object message, uint priority, Severity severity) {
            if (Passes(priority, severity)) output.Log(message, priority, severity);
        }

        public void Log(object message, uint priority, Severity severity, UnityEngine.Object context) {
            if (Passes(priority, severity)) output.Log(message, priority, severity, context);
        }

        bool Passes(uint priority, Severity severity) {
            if ((config.CurrentBuildFilterSettings.TypeFilter & severity) == 0) return false;
            if (config.Categories == null) return true;
            string name = CallerName();
            CategoryConfig category = config.Categories.Find(c => c.category == name);
            if (category == null) {
                if (config.CurrentBuildFilterSettings.AutogenerateCategories) config.Categories.Add(new CategoryConfig { category = name });
                return true;
            }
            return (category.logTypeFilter & severity) != 0 && (priority == 0 || priority >= category.minimumPriority);
        }

        static string CallerName() {
            return new StackTrace().GetFrames()
                .Select(frame => frame.GetMethod().DeclaringType)
                .First(type => type != typeof(global::Log) && type != typeof(Logger)).Name;
        }
    }
}
