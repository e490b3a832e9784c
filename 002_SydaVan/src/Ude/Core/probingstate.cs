/*
 * Three states reported while probing: still detecting, found, or not this one.
 */
namespace Ude.Core
{
    public enum ProbingState
    {
        Detecting,
        FoundIt,
        NotMe
    }
}
