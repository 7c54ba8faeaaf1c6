using System.Collections.Generic;
using FilteredLogger;
using FilteredLogger.Config;

Log.Info("Default config: info is written");
Log.Warning("Default config: warning with priority 2 is written", 2u);
Log.Error("Default config: error is written");
Log.InfoFormat("Default config: {0} + {1} = {2}", 1, 2, 3);

Log.LoadConfig(new ExampleConfig());
Log.Info("Program's category: info is dropped");
Log.Warning("Program's category: warning with priority 2 is dropped", 2u);
Log.Warning("Program's category: warning with priority 5 is written", 5u);
Log.Error("Program's category: error is written");
Log.ResetConfig();

class ExampleConfig : ILoggerConfig {
    public List<CategoryConfig> Categories { get; } = new List<CategoryConfig> {
        new CategoryConfig {
            category = nameof(Program),
            logTypeFilter = (Severity)CategoryConfig.EvaluateSeverityFilter(false, true, true),
            minimumPriority = 5
        }
    };
    public IBuildFilterSettings CurrentBuildFilterSettings { get; } = new DefaultBuildFilterSettings();
}
