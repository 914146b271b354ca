/*
 * Seven record kinds, implicitly numbered from Farm = 0 to Task = 6.
 */
namespace VelviVia;

internal enum LookupType
{
    Farm,
    Field,
    Grower,
    Operator,
    Product,
    Tag,
    Task
}
