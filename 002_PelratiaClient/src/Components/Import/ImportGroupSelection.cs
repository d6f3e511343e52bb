/*
 * Carries the diffs chosen within one change-type group, which replace every earlier selection of
 * that type.
 */
using System.Collections.Generic;
using Pelratia.Shared.Import;
using ImportDiffType = Pelratia.Shared.Import.ImportDiff.DiffTypeOneofCase;

namespace Pelratia.Client.Components.Import;

public class ImportGroupSelection
{
    public HashSet<ImportDiff> Selected { get; set; } = new();

    public ImportDiffType DiffType { get; set; }
}
