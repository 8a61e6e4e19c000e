using Xunit;

// The program and the library keep their state in static classes, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
