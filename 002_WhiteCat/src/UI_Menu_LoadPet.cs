/*
 * Spawns the menu's pet preview model, replacing any earlier one, records the chosen pet ID in
 * PlayerPrefs under "Currentpet", and fixes the model's pose.
 */
using UnityEngine;

public class UI_Menu_LoadPet : MonoBehaviour
{
    GameObject Pet;
    void Awake()
    {
    }
    // Use this for initialization
    void Start()
    {

    }
    public void PetShow(int PetID)
    {
        // When a pet already exists, it is destroyed; only IDs 1–4 then create a replacement, each
        // using the same prefab name and argument.
        if (Pet != null)
        {
            Destroy(Pet);
            if (PetID == 1)
            {
                Pet = PetAssetManager.CreatPet("chongwu02", 16);
                PlayerPrefs.SetInt("Currentpet", 1);
            }
            if (PetID == 2)
            {
                Pet = PetAssetManager.CreatPet("chongwu02", 16);
                PlayerPrefs.SetInt("Currentpet", 2);
            }
            if (PetID == 3)
            {
                Pet = PetAssetManager.CreatPet("chongwu02", 16);
                PlayerPrefs.SetInt("Currentpet", 3);
            }
            if (PetID == 4)
            {
                Pet = PetAssetManager.CreatPet("chongwu02", 16);
                PlayerPrefs.SetInt("Currentpet", 4);
            }
        }
        else
        {
            // On the first call, any PetID is stored without a range check.
            Pet = PetAssetManager.CreatPet("chongwu02", 16);
            PlayerPrefs.SetInt("Currentpet", PetID);
        }
        Debuger.Log("Pet  Ins");
        // Fixed pose: facing 180°, scaled to 0.7 and placed at a set local position.
        Pet.transform.eulerAngles = new Vector3(0, 180, 0);
        Pet.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        Pet.transform.localPosition = new Vector3(-0.284f, 0.549f, 3.858f);

    }
    // Update is called once per frame
    void Update()
    {

    }
}
