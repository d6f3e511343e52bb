using System;
using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Model;
using Vogen;

namespace Pelratia.Shared.Model
{
    [ValueObject<Guid>]
    public readonly partial struct ReferenceId
    { }
}
