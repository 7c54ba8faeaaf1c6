using System;
using System.Collections.Generic;
using System.IO;
using FilteredLogger;
using FilteredLogger.Config;
using FilteredLogger.Output;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FilteredLogger.Tests {
    public class LogTests {
        readonly StringWriter console = new StringWriter();

        public LogTests() {
            Console.SetOut(console);
            Log.ResetConfig();
        }

        string[] Lines() {
            return console.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
        }

        class TestConfig : ILoggerConfig, IBuildFilterSettings {
            public List<CategoryConfig> Categories { get; set; }
            public IBuildFilterSettings CurrentBuildFilterSettings => this;
            public Severity TypeFilter { get; set; } = Severity.All;
            public bool AutogenerateCategories { get; set; }
            public Type OutputProviderType { get; set; } = typeof(ConsoleOutput);
        }

        class RecordingOutput : ILoggerOutput {
            public static object message;
            public static uint priority;
            public static Severity severity;
            public static UnityEngine.Object context;

            public void Log(object message, uint priority, Severity severity, UnityEngine.Object context) {
                (RecordingOutput.message, RecordingOutput.priority, RecordingOutput.severity, RecordingOutput.context) = (message, priority, severity, context);
            }

            public void Log(object message, uint priority, Severity severity) {
                Log(message, priority, severity, null);
            }
        }

        [Fact]
        public void DefaultConfigWritesEverySeverityToTheConsole() {
            Log.Info("info");
            Log.Warning("warning", 3u);
            Log.Error("error", new UnityEngine.Object());
            Assert.Equal(new[] { "info", "warning", "error" }, Lines());
        }

        [Fact]
        public void FormatFamiliesWriteStringFormatResults() {
            Log.InfoFormat(new UnityEngine.Object(), "{0}-{1}-{2}", 1, 2, 3);
            Log.WarningFormat(5u, "w{0}", "x");
            Log.ErrorFormat("{0}+{1}={2}{3}", 1, 1, 2, "!");
            Assert.Equal(new[] { "1-2-3", "wx", "1+1=2!" }, Lines());
        }

        [Fact]
        public void BuildTypeFilterDropsMissingSeveritiesUntilReset() {
            Log.LoadConfig(new DefaultConfig { buildFilterSettings = new DefaultBuildFilterSettings { typeFilter = Severity.Warning | Severity.Error } });
            Log.Info("dropped");
            Log.Error("kept");
            Log.ResetConfig();
            Log.Info("back");
            Assert.Equal(new[] { "kept", "back" }, Lines());
        }

        [Fact]
        public void CategoryFiltersSeverityAndPriority() {
            var category = new CategoryConfig { category = nameof(LogTests), minimumPriority = 5, logTypeFilter = (Severity)CategoryConfig.EvaluateSeverityFilter(true, false, true) };
            Log.LoadConfig(new TestConfig { Categories = new List<CategoryConfig> { category } });
            Log.Warning("dropped: severity");
            Log.Info("dropped: priority", 4u);
            Log.Info("priority 0");
            Log.Error("priority 5", 5u);
            category.logTypeFilter = (Severity)CategoryConfig.EvaluateSeverityFilter(new[] { false, true, false });
            Log.Error("dropped: error");
            Log.Warning("warning");
            Assert.Equal(new[] { "priority 0", "priority 5", "warning" }, Lines());
        }

        [Fact]
        public void MissingCategoryIsGeneratedOnlyWhenAutogenerating() {
            var generating = new TestConfig { Categories = new List<CategoryConfig>(), AutogenerateCategories = true };
            Log.LoadConfig(generating);
            Log.Info("generated");
            var fixedConfig = new TestConfig { Categories = new List<CategoryConfig>() };
            Log.LoadConfig(fixedConfig);
            Log.Info("not generated");
            Assert.Equal(nameof(LogTests), Assert.Single(generating.Categories).category);
            Assert.Empty(fixedConfig.Categories);
            Assert.Equal(new[] { "generated", "not generated" }, Lines());
        }

        [Fact]
        public void OutputProviderTypeReceivesMessageDetails() {
            var context = new UnityEngine.Object();
            Log.LoadConfig(new TestConfig { OutputProviderType = typeof(RecordingOutput) });
            Log.Warning("to output", 7u, context);
            Assert.Equal(("to output", 7u, Severity.Warning), (RecordingOutput.message, RecordingOutput.priority, RecordingOutput.severity));
            Assert.Same(context, RecordingOutput.context);
        }
    }
}
