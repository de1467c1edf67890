using Xunit;

// The game keeps its state in singletons and one engine loop per process, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
