using Xunit;

// The test classes run one after another: under Mono the test host crashed now and then while
// classes loaded types side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
