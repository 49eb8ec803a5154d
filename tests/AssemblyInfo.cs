// The forms share one display: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
