/*
 * Registers seven consumable products and one non-consumable with Unity IAP on Start, then reacts
 * to the store's callbacks. After initialization the controller is kept for later purchases, and
 * an existing receipt for "noads" hides the ads object. Each processed purchase matches the
 * product ID to add days or budget in PlayerPrefs, or to turn off ads, then refreshes the budget
 * display through MenuEngine on the same GameObject.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class Purchaser : MonoBehaviour, IStoreListener
{

    /// <summary>
    /// Null until OnInitialized runs, so buyProduct refuses every purchase before then.
    /// </summary>
    private IStoreController controller;
    /// <summary>
    /// Deactivated whenever the ad-free product is owned or bought.
    /// </summary>
    public GameObject ads;
    //Aquí se guarda en un array el ID de los productos (se pueden ver en el ID Manager de la ventana Window/Services)
    string[] ProductsCon = {
        "10dia",
        "20dia",
        "50dia",
        "120dia",
        "5points",
        "10points",
        "100points"
    };

    /// <summary>
    /// Registered as NonConsumable, so the store keeps its receipt and OnInitialized can check it
    /// on every start.
    /// </summary>
    string[] ProductsNCon = {
        "noads"
    };

    void Start()
    {   //Nos pasa un script para utilizar el In-App Purchasing
        var module = StandardPurchasingModule.Instance();
        //Esto construlle un diccionario de los diferentes productos
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(module);

        //En string(ID) metemos los productos del array de arriba
        foreach (string element in ProductsCon) builder.AddProduct(element, ProductType.Consumable);
        // ProcessPurchase picks rewards by index into these arrays, so reordering them changes
        // what each product grants.
        foreach (string element in ProductsNCon) builder.AddProduct(element, ProductType.NonConsumable);
       
        //Aquí inicializamos los IAP pasando nuestro script y el string(ID) de los productos
        UnityPurchasing.Initialize(this, builder);
    }

    // To call when the store is initialized.
    public void OnInitialized(IStoreController controllers, IExtensionProvider provider)
    {
        controller = controllers;
        print("Ready");
        //Compueba los productos que se han comprado, por si hay que activar el branded content
        Product quitarAnuncios = controller.products.WithID("noads");
        //Si la versión es premium, se desactiva la funcíón Ads
        if (quitarAnuncios.hasReceipt )
            {
                // Runs on every initialization, so ownership hides the ads again even if
                // PlayerPrefs was cleared.
                PlayerPrefs.SetInt("noads", 1);
            ads.SetActive(false);
            }

    }

    // To call when the store failed to initialize.
    public void OnInitializeFailed(InitializationFailureReason reason)
    {
        //Da un mensaje por si hay fallo en la inicialización
        print("Failed : " + reason);
    }

    //Si el pago falla envía un mensaje
    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        print("Purch Failed : " + product); 
    }

    //Este script es el que activa el paquete de recursos (incrementa los puntos y dias) comprados
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
        // Ordinal comparison is case-sensitive; an ID matching no branch grants nothing but is
        // still marked Complete below.
        if (String.Equals(args.purchasedProduct.definition.id, ProductsCon[0] , StringComparison.Ordinal))
            {
            // GetInt returns 0 for a missing key, so the first purchase sets Dias to 10; Dias 30
            // becomes 40.
            PlayerPrefs.SetInt("Dias", PlayerPrefs.GetInt("Dias") + 10);
            }
        else if (String.Equals(args.purchasedProduct.definition.id, ProductsCon[1], StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("Dias", PlayerPrefs.GetInt("Dias") + 20);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, ProductsCon[2], StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("Dias", PlayerPrefs.GetInt("Dias") + 50);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, ProductsCon[3], StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("Dias", PlayerPrefs.GetInt("Dias") + 120);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, ProductsCon[4], StringComparison.Ordinal))
        {
            // The points products add to Budget in thousands: "5points" turns 2000 into 7000.
            PlayerPrefs.SetInt("Budget", PlayerPrefs.GetInt("Budget") + 5000);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, ProductsCon[5], StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("Budget", PlayerPrefs.GetInt("Budget") + 10000);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, ProductsCon[6], StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("Budget", PlayerPrefs.GetInt("Budget") + 100000);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, ProductsNCon[0], StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("noads", 1);
            ads.SetActive(false);
        }

        //Actualiza el presupuesto mostrado con los recursos comprados
        GetComponent<MenuEngine>().printbudget();
        // Complete tells the store the reward was delivered, so this transaction is not processed
        // again.
        return PurchaseProcessingResult.Complete;
        }
    

    
    /// <summary>
    /// Public entry point, for example for UI buttons; forwards the ID unchanged.
    /// </summary>
    public void BuyProduct(string ID) //Hacemos público el string del ID para posteriormente buscar el producto en la tienda
        {
            buyProduct(ID);
        }

    /// <summary>
    /// A null controller, unknown ID or unavailable product only logs an error; otherwise the
    /// outcome arrives later through ProcessPurchase or OnPurchaseFailed.
    /// </summary>
    void buyProduct(string ID)
        {
        //Busca el producto (con el ID) en la tienda
            Product P = controller != null ? controller.products.WithID(ID) : null;
            //Si el producto disponible, hace la compra
            if (P != null && P.availableToPurchase)
            {
                print("purhcasing...");
                //Inicia la compra del producto seleccionado
                controller.InitiatePurchase(ID);
            }
            else
            {
                print("purchase error");
            }

        }
}
