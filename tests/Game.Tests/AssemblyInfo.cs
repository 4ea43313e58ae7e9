// The engine stand-in, the project context and the game's singletons are global state: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
