/*
 * Turns JSON text held in two public fields into store and profile data. WriteStoreFile deletes
 * any existing store file and then parses the "items" array into store objects. It hands those
 * objects to the store manager, assigns meshes and equip IDs, and then asks the daily bonus
 * manager for its data. WriteProfileFile deletes any existing profile file, builds a guest user
 * record from the profile JSON and saves it through Serializer. pathForDocumentsFile picks the
 * per-platform folder used for both deletions.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;


public class COfflineData : MonoBehaviour
{
    /// <summary>
    /// JSON text read by WriteStoreFile; its top-level "items" array drives the whole store
    /// rebuild.
    /// </summary>
    public string m_strStoreData;

    /// <summary>
    /// JSON text read by WriteProfileFile; every numeric field other than coins and cash must be a
    /// JSON string holding an integer.
    /// </summary>
    public string m_strProfileData;

    /// <summary>
    /// Fetched from CGameManager on first use if left unset; its network store list is replaced on
    /// each store conversion.
    /// </summary>
    public CStoreManager m_storeMgr;

    /// <summary>
    /// Optional; when null, the store conversion only logs a warning instead of requesting daily
    /// bonus data.
    /// </summary>
    public CDailyBonusManager m_DailyBonusManager;

    /// <summary>
    /// The parameter hides the field of the same name, so only the argument is parsed. Every
    /// numeric value is read as a string and passed to int.Parse, so a non-numeric value throws and
    /// ends the method before the store manager is touched. When "items" has JSON type NULL the
    /// method does nothing, and the store manager and daily bonus are left alone.
    /// </summary>
    private void ConvertJSONtoStoreObj( string m_strStoreData )
    {
        JSON jsonString = new JSON( m_strStoreData );

        if( jsonString[ "items" ].Type != JSONType.NULL )
        {
            string strValue;

            List< CCustmizeObject > lstOfCustomizeObject = new List< CCustmizeObject >();

            string strItemsStringKey = "items";

            // Each array entry becomes one CCustmizeObject, and the final list keeps the array
            // order.
            for( int i = 0; i < jsonString[ strItemsStringKey ].Count; i++ )
            {
                CCustmizeObject customizeObjectTemp = new CCustmizeObject();

                strValue = ( string )jsonString[ strItemsStringKey ][ i ]["itemId"];
                // The item ID is parsed first because the category switch below divides it.
                customizeObjectTemp.m_iID = int.Parse( strValue );

                int iCountOfPackageID = jsonString[ strItemsStringKey ][ i ][ "package_ids" ].Count;

                if( iCountOfPackageID > 0 )
                {
                    for( int iPackageID = 0; iPackageID < iCountOfPackageID; iPackageID++ )
                    {
                        // Only string-typed IDs are parsed; other types are logged and skipped,
                        // and parsed IDs of zero or below are dropped.
                        if( jsonString[ strItemsStringKey ][ i ][ "package_ids" ][ iPackageID ].Type == JSONType.STRING )
                        {

                            strValue = ( string )jsonString[ strItemsStringKey ][ i ][ "package_ids" ][ iPackageID ];
                            int iPakcegeID = int.Parse( strValue );
                            if( iPakcegeID > 0 )
                            {
                                customizeObjectTemp.PackageID.Add( iPakcegeID );
                            }
                        }
                        else
                        {
                            LORROTEC.CLog.Warn( "Current Value is require string Type. Now it's contain a type " + jsonString[ strItemsStringKey ][ i ]["package_ids"][ iPackageID ].Type );
                        }
                    }
                }

                customizeObjectTemp.m_strName = ( string )jsonString[ strItemsStringKey ][ i ]["name"];

                // The category comes from the thousands part of the item ID: 3012 / 1000 = 3 gives
                // Torso, and 16005 / 1000 = 16 gives Bundle. Values with no case (0, 10 to 15, 19
                // and above) leave the type at the value the new object started with.
                int iIDTemp = customizeObjectTemp.m_iID / 1000;

                switch(iIDTemp)
                {
                    case 1:
                        customizeObjectTemp.m_StoreObjectType=CCustmizeObject.EStoreObjectType.Hat;
                        break;
                    case 2:
                        customizeObjectTemp.m_StoreObjectType=CCustmizeObject.EStoreObjectType.Bat;
                        break;
                    case 3:
                        customizeObjectTemp.m_StoreObjectType=CCustmizeObject.EStoreObjectType.Torso;
                        break;
                    case 4:
                        customizeObjectTemp.m_StoreObjectType=CCustmizeObject.EStoreObjectType.Skin;
                        break;
                    case 5:
                        customizeObjectTemp.m_StoreObjectType=CCustmizeObject.EStoreObjectType.Leg;
                        break;
                    case 6:
                        customizeObjectTemp.m_StoreObjectType=CCustmizeObject.EStoreObjectType.shoe;
                        break;
                     case 7:
                        customizeObjectTemp.m_StoreObjectType=CCustmizeObject.EStoreObjectType.Packages;
                        break;
                    case 8:
                        customizeObjectTemp.m_StoreObjectType=CCustmizeObject.EStoreObjectType.Stadium;
                        break;
                    case 9:
                        customizeObjectTemp.m_StoreObjectType=CCustmizeObject.EStoreObjectType.Powerups;
                        break;
                    case 16:
                        customizeObjectTemp.m_StoreObjectType=CCustmizeObject.EStoreObjectType.Bundle;
                        break;
                    case 17:
                        customizeObjectTemp.m_StoreObjectType = CCustmizeObject.EStoreObjectType.Gacha;
                        break;
                    case 18:
                        customizeObjectTemp.m_StoreObjectType = CCustmizeObject.EStoreObjectType.PermentModifier;
                        break;
                }

                customizeObjectTemp.m_strIconImage = ( string )jsonString[ strItemsStringKey ][ i ][ "pic" ];

                // Cleared here and later overwritten from "mesh_asset".
                customizeObjectTemp.m_strAssetBundle = string.Empty;

                strValue = ( string )jsonString[ strItemsStringKey ][ i ][ "owned" ];
                customizeObjectTemp.m_iOwned =  int.Parse( strValue );

                strValue = ( string )jsonString[ strItemsStringKey ][ i ][ "cash" ];
                int iCash = int.Parse( strValue );


                strValue = ( string )jsonString[ strItemsStringKey ][ i ][ "coins" ];
                int ieCoins = int.Parse( strValue );

                // When both prices are positive, the coins branch runs second and wins: cash 50
                // and coins 200 give a cost of 200 in Soft currency. When neither is positive, the
                // cost is the coins value (0 or negative), also in Soft currency.
                if( iCash > 0 || ieCoins > 0 )
                {
                    if( iCash > 0 )
                    {
                        customizeObjectTemp.m_iCost = iCash;
                        customizeObjectTemp.m_CurrencyType = CCustmizeObject.EStoreCurrencyType.Hard;
                    }
                    
                    if( ieCoins > 0 )
                    {
                        customizeObjectTemp.m_iCost = ieCoins;
                        customizeObjectTemp.m_CurrencyType = CCustmizeObject.EStoreCurrencyType.Soft;
                    }
                }
                else
                {
                    customizeObjectTemp.m_iCost = ieCoins;
                    customizeObjectTemp.m_CurrencyType = CCustmizeObject.EStoreCurrencyType.Soft;
                }

                customizeObjectTemp.m_iCount = 0;

                strValue = ( string )jsonString[ strItemsStringKey ][ i ][ "display_order" ];
                customizeObjectTemp.m_iOrederOfDisplay = int.Parse( strValue );

                //not in use and there for should alwasy be zero 
                customizeObjectTemp.m_iDisplayItem = 0;

                //not in use and there for should alwasy be zero 
                customizeObjectTemp.m_iAchievement = 0;

                //power
                strValue = ( string )jsonString[ strItemsStringKey ][ i ][ "power" ];
                customizeObjectTemp.m_iPower = int.Parse( strValue );

                strValue = ( string )jsonString[ strItemsStringKey ][ i ][ "timing" ];
                customizeObjectTemp.m_iTiming = int.Parse( strValue );

                strValue = ( string )jsonString[ strItemsStringKey ][ i ][ "accuracy" ];
                customizeObjectTemp.m_iAccuracy = int.Parse( strValue );

                strValue = ( string )jsonString[ strItemsStringKey ][ i ][ "level" ];
                customizeObjectTemp.m_iRequireLevel = int.Parse( strValue );

                strValue = ( string )jsonString[ strItemsStringKey ][ i ][ "equipped" ];
                customizeObjectTemp.m_iEquip = int.Parse( strValue );

                strValue = ( string )jsonString[ strItemsStringKey ][ i ][ "discount" ];
                customizeObjectTemp.m_iDiscount = int.Parse( strValue );

                strValue = ( string )jsonString[ strItemsStringKey ][ i ][ "update" ];
                customizeObjectTemp.m_iUpdate = int.Parse( strValue );

                //packages_description
                customizeObjectTemp.m_strPowerUpDesription = ( string )jsonString[ strItemsStringKey ][ i ][ "description" ];

                //XP multiplyer
                strValue = ( string )jsonString[ strItemsStringKey ][ i ][ "xp_x" ];
                customizeObjectTemp.m_iXpMultiplier = int.Parse( strValue );

                //Cash multiplyer
                strValue = ( string )jsonString[ strItemsStringKey ][ i ][ "coins_x" ];
                customizeObjectTemp.m_iSoftCurrencyMultiplier = int.Parse( strValue );

                strValue = ( string )jsonString[ strItemsStringKey ][ i ][ "speed" ];
                customizeObjectTemp.m_iSpeedOfball = int.Parse( strValue );

                strValue = ( string )jsonString[ strItemsStringKey ][ i ][ "balltype" ];
                // The integer is cast straight to the enum, so an out-of-range number gives an
                // unnamed enum value rather than an error.
                customizeObjectTemp.m_WackyballType = (CCustmizeObject.EWackyballType)int.Parse( strValue );

                strValue = ( string )jsonString[ strItemsStringKey ][ i ][ "featured" ];
                customizeObjectTemp.m_iFeatured = int.Parse( strValue );
                
                //stadium assetbundle 
                customizeObjectTemp.m_strAssetBundle = ( string )jsonString[ strItemsStringKey ][ i ][ "mesh_asset" ];

                lstOfCustomizeObject.Add( customizeObjectTemp );
            }

            // Reached only after every item has parsed, so a parse failure leaves the previous
            // store list in place.
            if( m_storeMgr == null )
            {
                m_storeMgr = LORROTEC.CGameManager.GetInstance< CStoreManager >();
            }

            if( m_storeMgr.m_lstOfNetworkStoreObject == null )
            {
                m_storeMgr.m_lstOfNetworkStoreObject = new List< CCustmizeObject >();
            }

            // The old list is replaced wholesale; AssignMeshAndTexture is given this same list,
            // and equip IDs are set only after that.
            m_storeMgr.m_lstOfNetworkStoreObject = lstOfCustomizeObject;

            m_storeMgr.AssignMeshAndTexture( m_storeMgr.m_lstOfNetworkStoreObject );


            m_storeMgr.m_Store.setEquipIDsForAllItems();
            
            // Daily bonus data is requested only after the store has been fully rebuilt.
            if (m_DailyBonusManager != null)
            {
                LORROTEC.CLog.Add("################# Daily Bonus Manager GetData ###################### ");
                m_DailyBonusManager.GetData();
            }
            else
                LORROTEC.CLog.Warn("DailyBonus Manager is null");
        }
    }


    /// <summary>
    /// Any existing StoreData.DAT at the platform path is removed before the store JSON is loaded,
    /// so the removal stands even if parsing later throws.
    /// </summary>
    public void WriteStoreFile()
    {
        LORROTEC.CLog.Add( "####################################### Cretae Store File " );

        string strDataFilePath = pathForDocumentsFile( "StoreData.DAT" );

        if( File.Exists( strDataFilePath ) == true )
        {
           File.Delete( strDataFilePath );
        }

        ConvertJSONtoStoreObj( m_strStoreData );

        LORROTEC.CLog.Add( "####################################### Cretae Store File " + strDataFilePath );
    }

    /// <summary>
    /// Builds a new CUserData with ID 0 and the name Guest whatever the JSON holds, fills it from
    /// the profile text and saves it as ProfileData.DAT. The parameter hides the field of the same
    /// name.
    /// </summary>
    private void ConvertJSONtoProfileObj( string m_strStoreData )
    {
        CUserData userData = new CUserData();
        JSON jsonString = new JSON( m_strStoreData );
        
        //---begins -- just a fix for offline mode display user name as ":" if XP and all is scaled from liveops
        userData.Id = 0;
        userData.StrName = "Guest";
        LORROTEC.CLog.Add("Game is Offline :: Set Player Name to Guest...");
        //--ends --
        
        string strValue;
        
        // coins and cash accept either a numeric string or a JSON integer; any other type leaves
        // the value the new CUserData started with.
        if( jsonString[ "coins" ].Type == JSONType.STRING )
        {
            strValue = ( string )jsonString[ "coins" ];
            userData.Coins = int.Parse( strValue );
        }
        else if( jsonString[ "coins" ].Type == JSONType.INTEGER )
        {
            userData.Coins = ( int )jsonString[ "coins" ];
        }

        if( jsonString[ "cash" ].Type == JSONType.STRING )
        {
            strValue = ( string )jsonString[ "cash" ];
            userData.Cash = int.Parse( strValue );
        }
        else if( jsonString[ "cash" ].Type == JSONType.INTEGER )
        {
            userData.Cash = ( int )jsonString[ "cash" ];
        }

        // When the game FSM asks for adjustment, each positive tweak value replaces the parsed
        // amount. For example, m_cashToTweak 500 with parsed cash 20 gives 500, while a tweak of 0
        // keeps 20.
        if (CGameFSM.GameFSM != null && CGameFSM.GameFSM.m_adjustCoinsNCash)
        {
            if (CGameFSM.GameFSM.m_cashToTweak > 0)
                userData.Cash = CGameFSM.GameFSM.m_cashToTweak;
            if (CGameFSM.GameFSM.m_coinsToTweak > 0)
                userData.Coins = CGameFSM.GameFSM.m_coinsToTweak;
        }
        

        // Every remaining field goes through int.Parse, so any value that is not an integer string
        // throws and the profile is not saved.
        strValue = ( string )jsonString[ "xp" ];
        userData.Xp = int.Parse( strValue );
        
        strValue = ( string )jsonString[ "level" ];
        userData.Level = int.Parse( strValue );
       
        strValue = ( string )jsonString[ "energy" ];
        userData.Energy = int.Parse( strValue );
        
        strValue = ( string )jsonString[ "wins" ];
        userData.Wins = int.Parse( strValue );
        
        strValue = ( string )jsonString[ "losses" ];
        userData.Losses = int.Parse( strValue );
        
        strValue = ( string )jsonString[ "draws" ];
        userData.Draws = int.Parse( strValue );
        
        strValue = ( string )jsonString[ "popularity" ];
        userData.Popularity = int.Parse( strValue );

        strValue = ( string )jsonString[ "powershots" ];
        userData.Powershots = int.Parse( strValue );

        strValue = ( string )jsonString[ "total_four" ];
        userData.T4 = int.Parse( strValue );

        strValue = ( string )jsonString[ "total_six" ];
        userData.T6 = int.Parse( strValue );

        strValue = ( string )jsonString[ "total_wc" ];
        userData.Wickets = int.Parse( strValue );

        strValue = ( string )jsonString[ "hundreds" ];
        userData.Hundreads = int.Parse( strValue );

        strValue = ( string )jsonString[ "fifties" ];
        userData.Fifties = int.Parse( strValue );

        strValue = ( string )jsonString[ "total_runs" ];
        userData.Runs = int.Parse( strValue );
        strValue = ( string )jsonString[ "total_runs" ];
        userData.Runs = int.Parse( strValue );

        
        // Saving is the last step, so nothing is saved unless every field above has parsed.
        Serializer.Instance.SaveData<CUserData>(userData, "ProfileData.DAT");
    }

    /// <summary>
    /// Deletes any existing ProfileData.DAT at the platform path first, then rebuilds and saves the
    /// profile from m_strProfileData.
    /// </summary>
    public void WriteProfileFile()
    {
        LORROTEC.CLog.Add( "####################################### Cretae Profile File " );

        string strDataFilePath = pathForDocumentsFile( "ProfileData.DAT" );

        if( File.Exists( strDataFilePath ) == true )
        {
            File.Delete( strDataFilePath );
        }

        ConvertJSONtoProfileObj( m_strProfileData );

        LORROTEC.CLog.Add( "####################################### Cretae Profile File " + strDataFilePath );
    }

    /// <summary>
    /// Returns the platform folder for a data file. On iOS, for a dataPath of /x/y/App.app/Data,
    /// dropping the last five characters gives /x/y/App.app. Cutting at the last slash then gives
    /// /x/y, and the result is /x/y/Documents/&lt;filename&gt;.
    /// </summary>
    public string pathForDocumentsFile( string filename )
    {
        if( ( Application.platform == RuntimePlatform.IPhonePlayer ) )
        {
            string strPath = Application.dataPath.Substring( 0, Application.dataPath.Length - 5 );
            
            strPath = strPath.Substring(0, strPath.LastIndexOf('/'));
            
            return (Path.Combine (Path.Combine (strPath, "Documents"), filename));
        }

        else if( ( Application.platform == RuntimePlatform.Android ) )
        {
            // Android uses the parent of persistentDataPath: /p/q/files becomes /p/q/<filename>.
            string path = Application.persistentDataPath;
            
            path = path.Substring(0, path.LastIndexOf('/'));
            
            return Path.Combine (path, filename);
        }
        else
        {
            // Other platforms use the parent of dataPath. In every branch, a path with no slash
            // makes LastIndexOf return -1, and Substring then throws ArgumentOutOfRangeException.
            string strPath = Application.dataPath;		
            strPath = strPath.Substring(0, strPath.LastIndexOf('/'));	
            return Path.Combine (strPath, filename);
        }
    }

}
