using Xunit;

// The plug-in keeps its repository path and settings in static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
