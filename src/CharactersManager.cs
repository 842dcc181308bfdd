/*
 * Spawns one instance of each character prefab, then activates the one whose index is stored as
 * SelectedCharacter. Start does the spawning and the first selection; each oncharacterselected
 * notification repeats the selection with whatever index is stored at that time. Every selection
 * records the chosen transform on GameDataSingleton, posts oncharactersetted and saves the data.
 */
using UnityEngine;

public class CharactersManager : MonoBehaviour
{
    public Transform[] characters;
    public Transform startPoint;

    private Notification OnCharacterSetted;
    
	void Awake()
	{
        OnCharacterSetted = new Notification(NotificationTypes.oncharactersetted);

        NotificationCenter.defaultCenter.addListener(ResetCharacter, NotificationTypes.onloselevel);
        NotificationCenter.defaultCenter.addListener(SelectNewCharacter, NotificationTypes.oncharacterselected);
	}

    void Start()
    {
        InstantiateCharacters();

        SelectCharacter(GameDataSingleton.GetInstance.SelectedCharacter);
    }

    private void InstantiateCharacters()
    {
        for (int i = 0; i < characters.Length; i++)
        {
            // Each prefab reference is replaced with its instance, so after Start the array holds
            // scene objects.
            characters[i] = GameObject.Instantiate(characters[i]);

            characters[i].SetParent(transform);

            // Instances are placed 1000 units apart along x at y -1000, so no two share a
            // position.
            characters[i].position = new Vector3(1000 * i, -1000, 0);
        }
    }

    private void SelectCharacter(int index)
    {
        for (int i = 0; i < characters.Length; i++)
        {
            if (i != index)
            {
                characters[i].gameObject.SetActive(false);

                // Characters that are not chosen are detached from this manager as well as
                // disabled.
                characters[i].SetParent(null);
            }
        }

        // The chosen character is activated only after all the others have been disabled and
        // detached.
        characters[index].gameObject.SetActive(true);

        characters[index].GetComponent<CharController>().ResetPosition();

        GameDataSingleton.GetInstance.Character = characters[index];

        NotificationCenter.defaultCenter.postNotification(OnCharacterSetted);

        GameDataSingleton.GetInstance.SaveData();
    }

    private void ResetCharacter(Notification note)
    {

    }

    private void SelectNewCharacter(Notification note)
    {
        SelectCharacter(GameDataSingleton.GetInstance.SelectedCharacter);
    }
}
