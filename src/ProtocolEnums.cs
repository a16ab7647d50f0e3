// The protocol enums that the Protocols classes import are the project's global enums
// (LimitCountType, MailKind, BoardState, ...); this namespace adds none of its own.
namespace ProtocolEnums
{
}
