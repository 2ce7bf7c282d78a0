using Xunit;

// The forms' tests show real windows, which want one thread at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
