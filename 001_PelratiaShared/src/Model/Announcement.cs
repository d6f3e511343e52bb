/*
 * Extends the partial Announcement class so that its Ref value serves as the identifier that the
 * IRef interface requires.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using Pelratia.Shared;
using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Utilities;
using System.Diagnostics;

namespace Pelratia.Shared.Model
{
    [DebuggerDisplay("{ToString(),nq}")]
    public sealed partial class Announcement : IRef<Announcement>
    {
        int IRef<Announcement>.Identifier => Ref;
    }
}
