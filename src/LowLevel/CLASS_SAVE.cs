using System;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.GamerServices;

using Puzzle.Challenges;

namespace LowLevel
{
	/// <summary>
	/// Static save layer: one CLASS_SAVEDATA per signed-in profile, stored as XML in a file named
	/// after the gamertag.
	/// </summary>
	public class CLASS_SAVE
	{
		/**************************
		* Déclaration des variables
		**************************/
		public static bool m_reset=false;
		public static bool m_initOk=false;
		private static bool m_storageRequested=false;
		
		/******************
		* Différentes infos
		******************/
		[Serializable()]
		public class CLASS_SAVEDATA
		{
			/// <summary>
			/// Five castle flags; XmlSerializer rebuilds arrays from the file, so a save written
			/// with a different length keeps that length.
			/// </summary>
			public bool[] m_savCastle;
			public long m_savHighscore;
			public bool[] m_savChallenges;
			
			public CLASS_SAVEDATA()
			{
				m_savCastle = new bool[5];
				for(int _i = 0 ; _i < 5 ; _i++) m_savCastle[_i] = false;
				
				m_savHighscore = 0;
				
				// Sized from the challenge count when the object is built, so that count must be
				// set before a save is created or loaded.
				m_savChallenges = new bool[CPUCHChallenges.m_challengesNb];
				for(int _i = 0 ; _i < CPUCHChallenges.m_challengesNb ; _i++) m_savChallenges[_i] = false;
			}
		}
		
		public static CLASS_SAVEDATA m_saveData;
		private static StorageDevice device;
		private static PlayerIndex playerIndex;
		
		/*******************
		* Sauvegarde chargée
		*******************/
		public static void Ark_SavInit()
		{
			m_reset=false;
			m_initOk=false;
			m_storageRequested=false;
			// Captures the selected controller at init time; call after SelectPlayer has returned
			// true, otherwise the default index is used.
			playerIndex = CLASS_GAMEPAD.m_gpad.m_gpadPlayerIndex;
		}
		
		/// <summary>
		/// Meant to be called every frame until m_initOk is true. The first call opens the device
		/// selector asynchronously; later calls load once the callback has stored a connected
		/// device.
		/// </summary>
		public static void Ark_SavLoad()
		{
			// Gets the StorageDevice
				// If the guide is not visible
			if(!Guide.IsVisible)
			{
				// And the storage has not been requested yet
				if(!m_storageRequested)
				{
					try
					{
						// Request a StorageDevice from the user
						m_storageRequested = true;
						// The flag is set before the call so the selector is not reopened on the
						// next frame while the guide is showing; a throw clears it to allow a
						// retry.
						Guide.BeginShowStorageDeviceSelector(StorageDeviceSelectorCallback, null);
					}
					catch
					{
						m_storageRequested = false;
						device = null;
					}
				}
			}
			// If we have a StorageDevice and it is connected
			if((device != null) && (device.IsConnected))
			{
				// If the saveData is not loaded
				if(m_saveData == null)
				{
					// Try to load saveData
					m_saveData = DoLoadGame(device, playerIndex);
					
					// We were not able to load
					if(m_saveData == null)
					{
						// We create the saveData
						DoCreate(device, playerIndex);
						
						// tentative d'accès à la sauvegarde
						m_saveData = DoLoadGame(device, playerIndex);
						
						// Create failed try again later
						if(m_saveData == null)
						{
							m_storageRequested = false;
							m_reset = true;
							return;
						}
					}
					
					m_initOk=true;
					// Cleared so a later reset can request a device again.
					m_storageRequested=false;
				}
			}
		}
		
		/// <summary>
		/// Runs when the selector closes. A cancelled or disconnected choice leaves device null and
		/// raises m_reset.
		/// </summary>
		private static void StorageDeviceSelectorCallback(IAsyncResult result)
		{
			// if the result is not null
			if(result != null)
			{
				// If the async operation has completed.
				if(result.IsCompleted)
				{
					// Get the selected storage device and validate it.
					device = Guide.EndShowStorageDeviceSelector(result);

					// If the device is not connected
					if((device != null) && (!device.IsConnected))
					{
						// Requests the storage to be resend at next load even loop
						device = null;
					}
					
					if(device == null)
					{
						m_reset=true;
					}
				}
			}
		}
		
		public static void Ark_SavSave()
		{
			DoSaveGame(device, m_saveData, playerIndex);
		}
		
		public static string NameFromPlayer(PlayerIndex player)
		{
			// Profiles that are not signed in all share this file name, so they share one save.
			string _name = "Not_Signed_In";
			
			foreach(SignedInGamer _gamer in Gamer.SignedInGamers)
			{
				if(_gamer.PlayerIndex == player)
				{
					_name = _gamer.Gamertag;
					break;
				}
			}
			
			return(_name);
		}
		
		/***********************
		* Sauvegarde d'une donnée
		***********************/
		public static void DoSaveGame(StorageDevice device, CLASS_SAVEDATA data, PlayerIndex idx)
		{
			if((device == null) || (!device.IsConnected)) return;
			
			try
			{
				// open a storage container
				using StorageContainer container = device.OpenContainer("Fendevia Series - 02 SWAP!");

				// get the path of the save game file
				string filepath = Path.Combine(container.Path, NameFromPlayer(idx) + ".sav");

				// open the file, creating it if necessary
				using FileStream stream = File.Open(filepath, FileMode.Create);

				// convert the object to XML data and put it in the stream
				XmlSerializer serializer = new XmlSerializer(typeof(CLASS_SAVEDATA));
				serializer.Serialize(stream, data);
				stream.Close();
				container.Dispose();
			}
			catch
			{
			}
		}
		
		/*********************
		* Chargement d'une donnée
		*********************/
		public static CLASS_SAVEDATA DoLoadGame(StorageDevice device, PlayerIndex idx)
		{
			if((device == null) || (!device.IsConnected)) return(null);
			
			CLASS_SAVEDATA data;
			
			try
			{
				// open a storage container
				using StorageContainer container = device.OpenContainer("Fendevia Series - 02 SWAP!");

				// get the path of the save game file
				string filepath = Path.Combine(container.Path, NameFromPlayer(idx) + ".sav");
				
				// return null if we do not have a saved game in this container
				if (!File.Exists(filepath)) 
				{
					if(!container.IsDisposed)
					{
						container.Dispose();
					}
					return(null);
				}
				
				// open the file
				using FileStream stream = File.Open(filepath, FileMode.Open, FileAccess.Read);

				// read the data from the file
				XmlSerializer serializer = new XmlSerializer(typeof(CLASS_SAVEDATA));
				data = (CLASS_SAVEDATA)serializer.Deserialize(stream);
				stream.Close();
				// A throw skips these closes, and the using declarations close the stream and
				// container instead; any exception, including malformed XML, gives null.
				container.Dispose();
			}
			catch
			{
				// Une erreur de chargement
				return(null);
			}
			
			return(data);
		}
		
		/***********************
		* Créer un fichier de sauvegarde si celui ci n'existe pas
		***********************/
		public static void DoCreate(StorageDevice device, PlayerIndex idx)
		{
			if((device == null) || (!device.IsConnected)) return;
			
			try
			{
				// open a storage container
				using StorageContainer container = device.OpenContainer("Fendevia Series - 02 SWAP!");

				// get the path of the save game file
				string filepath = Path.Combine(container.Path, NameFromPlayer(idx) + ".sav");
				
				// create the file if we do not have a saved game in this container
				if (!File.Exists(filepath)) 
				{
					// The empty file is created first, then the container is disposed before
					// DoSaveGame opens it again to write default data.
					FileStream stream = File.Create(filepath);
					
					stream.Close();
					
					CLASS_SAVEDATA data = new CLASS_SAVEDATA();
					container.Dispose();
					DoSaveGame(device, data, idx);
				}
				// Guards against a second Dispose after the create branch.
				if(!container.IsDisposed)
				{
					container.Dispose();
				}
			}
			catch
			{
				// Une erreur de création
				return;
			}
			return;
		}
	}
}
