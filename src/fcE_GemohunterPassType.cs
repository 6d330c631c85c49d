/// <summary>
/// Pass kinds offered when a stage boss start lacks a ticket.
/// </summary>
public enum fcE_GemohunterPassType
{
    ORIHARUKON_TICKET,
}
