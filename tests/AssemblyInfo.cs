// The tests read standard output and the host's list of started tasks, which are shared.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
