/*
 * Carries one car message: sender ID, receiver ID and message type.
 */
using UnityEngine;

public class Telegram
{
    public int sender;
    public int receiver;
    public CarMessageType type;
}
