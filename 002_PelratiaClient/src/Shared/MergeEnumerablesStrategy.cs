/*
 * Merge strategies start at one, so a default zero value matches neither member.
 */
namespace Pelratia.Client.Shared;
public enum MergeEnumerablesStrategy
{
    Sequential = 1,
    RingBuffer,
}
