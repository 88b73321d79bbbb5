using Xunit;

// The tests show forms; they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
