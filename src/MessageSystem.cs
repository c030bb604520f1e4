using UnityEngine;

public class MessageSystem : MonoBehaviour
{
    public static MessageSystem Instance
    {
        get;
        private set;
    }

    /// <summary>
    /// One Telegram is reused for every dispatch. A receiver that keeps the reference will see it
    /// overwritten by later messages.
    /// </summary>
    private Telegram gram;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Debug.LogError("Too many MessageSystem!");
        }
        gram = new Telegram();
    }

    /// <summary>
    /// Messages the dispatcher. This will sending message to a specific car
    /// </summary>
    /// <param name="sender">Sender. The car ID who sending the message</param>
    /// <param name="receiver">Receiver. The car ID who receives the message</param>
    /// <param name="type">Type.</param>
    public void MessageDispatcher(int sender, int receiver, CarMessageType type)
    {
        gram.sender = sender;
        gram.receiver = receiver;
        gram.type = type;
        GameObject receiverCar = EntityManager.Instance.GetGameObjectById(receiver);
        // An unknown id only logs a warning, and the message is dropped. The receiver must carry a
        // CarController.
        if (receiverCar)
        {
            CarController carController = receiverCar.GetComponent<CarController>();
            carController.OnMessage(gram);
        }
    }

    /// <summary>
    /// Messages to all cars. This will sending message to all cars in current world
    /// </summary>
    /// <param name="type">Type.</param>
    public void MessageToAllCars(CarMessageType type)
    {
        int[] idsArr = EntityManager.Instance.GetAllCarsID();
        for(int i = 0; i<idsArr.Length; i++)
        {
            // Sender -1 marks that no car is the source.
            MessageSystem.Instance.MessageDispatcher(-1, idsArr[i], type);
        }

    }
}
