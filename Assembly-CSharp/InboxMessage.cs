/*
 * Plain inbox message data: the default constructor gives an empty message, and the second
 * constructor copies an item inbox entry's id, creation time and short message.
 */
using System;

public class InboxMessage
{
    public Guid id;

    public string title;

    public string message;

    public DateTime? receiveDate;

    public DateTime? expireDate;

    public InboxMessage()
    {
        message = string.Empty;
        expireDate = null;
        id = Guid.Empty;
        title = string.Empty;
        receiveDate = null;
    }

    public InboxMessage(ItemInboxRepositoryData.Item item)
    {
        message = string.Empty;
        title = string.Empty;
        expireDate = null;
        id = item.GameEntityId;
        receiveDate = item.Created;
        title = item.ShortMsg;
    }
}
