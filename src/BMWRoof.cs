/*
 * Animates a folding roof as a staged sequence run from Update. ToggleRoof sets Opening or
 * Closing, and each frame moves only the first part whose target is not yet reached. Opening
 * slides the front piece, then the rear piece, then lifts the trunk lid to 65 degrees, swings the
 * hinges to 190 and lowers the lid to 0. Closing runs the same stages in reverse order. Open
 * changes only when a whole sequence has finished.
 */
using UnityEngine;

public class BMWRoof : MonoBehaviour
{

    /// <summary>
    /// True after a finished opening sequence and false after a finished closing one; ToggleRoof
    /// reads it to pick the direction.
    /// </summary>
    public bool Open;
    public bool Opening, Closing;

    public Transform OnParca;
    public Transform OnParcaAcikPos, OnParcaKapaliPos;
    [Space(20)]
    public Transform AnaParca;
    public Transform AnaParcaAcikP, AnaParcaKapaliP;
    [Space(20)]
    public Transform ArkaParca;
    public Transform ArkaParcaAcik, ArkaParcaKapali;
    [Space(20)]
    public Transform Bagaj;
    /// <summary>
    /// Trunk lid pitch in degrees, written into Bagaj's local X; it rises to 65 to clear the
    /// folding hinges and returns to 0.
    /// </summary>
    public float BagajAcisi;
    [Space(20)]
    public Transform AnaMentese;
    public Transform ToplamaMentese;
    /// <summary>
    /// Hinge angle in degrees; AnaMentese gets it on Z and ToplamaMentese gets the negative, so the
    /// two hinges fold in opposite directions.
    /// </summary>
    public float MenteseAcisi;
    // Use this for initialization
    void Start()
    {


    }

    public void ToggleRoof()
    {
        // Presses during a running sequence are ignored, so the direction cannot switch halfway
        // through.
        if (!Opening && !Closing)
        {
            if (Open)
            {
                Closing = true;
            }
            else
            {
                Opening = true;
            }

        }
    }


    // Update is called once per frame
    void Update()
    {


        if (Opening)
        {
            // Stages are chained with else-if, so only one part moves per frame. A stage ends when
            // MoveTowards lands exactly on the target position, which it does once the remaining
            // distance fits in one step. Rotation only eases toward its target while the position
            // is still moving.
            if (OnParca.transform.localPosition != OnParcaAcikPos.localPosition)
            {
                // Moves at a quarter unit per second, so 0.5 units of travel take 2 seconds.
                OnParca.transform.localPosition = Vector3.MoveTowards(OnParca.transform.localPosition, OnParcaAcikPos.transform.localPosition, Time.deltaTime / 4);
                OnParca.transform.rotation = Quaternion.Lerp(OnParca.rotation, OnParcaAcikPos.rotation, Time.deltaTime);
            }

            else if (ArkaParca.localPosition != ArkaParcaAcik.localPosition)
            {
                ArkaParca.localPosition = Vector3.MoveTowards(ArkaParca.localPosition, ArkaParcaAcik.localPosition, Time.deltaTime / 4);
                ArkaParca.rotation = Quaternion.Lerp(ArkaParca.rotation, ArkaParcaAcik.rotation, Time.deltaTime);
            }

            else if (BagajAcisi < 65 && MenteseAcisi != 190)
            {
                BagajAcisi = Mathf.MoveTowards(BagajAcisi, 65, Time.deltaTime * 20);
                Bagaj.transform.localEulerAngles = new Vector3(BagajAcisi, 180, 0);
            }
            else if (MenteseAcisi != 190)
            {
                // Turns at 20 degrees per second: swinging from 0 to 190 takes 9.5 seconds, and
                // lifting the lid to 65 takes 3.25.
                MenteseAcisi = Mathf.MoveTowards(MenteseAcisi, 190, Time.deltaTime * 20);
                AnaMentese.transform.localEulerAngles = new Vector3(0, -90, MenteseAcisi);
                ToplamaMentese.localEulerAngles = new Vector3(0, 0, -MenteseAcisi);

            }
            else if (MenteseAcisi == 190 && BagajAcisi != 0)
            {
                BagajAcisi = Mathf.MoveTowards(BagajAcisi, 0, Time.deltaTime * 20);
                Bagaj.transform.localEulerAngles = new Vector3(BagajAcisi, 180, 0);
            }
            else
            {
                Opening = false;
                Open = true;

            }


        }
        if (Closing)
        {

            // Closing first lifts the lid back to 65 while the hinges are still at 190, so the
            // hinges can fold back under it.
            if (BagajAcisi != 65 && MenteseAcisi == 190)
            {
                BagajAcisi = Mathf.MoveTowards(BagajAcisi, 65, Time.deltaTime * 20);
                Bagaj.transform.localEulerAngles = new Vector3(BagajAcisi, 180, 0);
            }
            else if (BagajAcisi == 65 && MenteseAcisi != 0)
            {

                MenteseAcisi = Mathf.MoveTowards(MenteseAcisi, 0, Time.deltaTime * 20);
                AnaMentese.transform.localEulerAngles = new Vector3(0, -90, MenteseAcisi);
                ToplamaMentese.localEulerAngles = new Vector3(0, 0, -MenteseAcisi);

            }
            else if (MenteseAcisi == 0 && BagajAcisi != 0)
            {
                BagajAcisi = Mathf.MoveTowards(BagajAcisi, 0, Time.deltaTime * 20);
                Bagaj.transform.localEulerAngles = new Vector3(BagajAcisi, 180, 0);
            }
            else if (ArkaParca.localPosition != ArkaParcaKapali.localPosition)
            {
                ArkaParca.localPosition = Vector3.MoveTowards(ArkaParca.localPosition, ArkaParcaKapali.localPosition, Time.deltaTime / 4);
                ArkaParca.rotation = Quaternion.Lerp(ArkaParca.rotation, ArkaParcaKapali.rotation, Time.deltaTime);
            }
            else if (OnParca.localPosition != OnParcaKapaliPos.localPosition)
            {
                OnParca.transform.localPosition = Vector3.MoveTowards(OnParca.transform.localPosition, OnParcaKapaliPos.transform.localPosition, Time.deltaTime / 4);
                OnParca.transform.rotation = Quaternion.Lerp(OnParca.rotation, OnParcaKapaliPos.rotation, Time.deltaTime);
            }
            else
            {
                Closing = false; Open = false;
            }

        }
    }
}
