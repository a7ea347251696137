using UnityEngine;
using System;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.IO;
using System.Xml;
using System.Collections;



public class GPSManager : MonoBehaviour
{
	private LocationInfo locationInfo;
	public string address = string.Empty;			// 파싱한 결과로 저장함.
	public string debugMessage = string.Empty;
	private static GPSManager GpsMgr = null;
	
	public static GPSManager Instance
	{
		get
		{
			// 싱글턴 초기화.
			if (GpsMgr == null)
			{
				// 인스턴스를 찾아본다.
				GpsMgr = FindObjectOfType(typeof(GPSManager)) as GPSManager;
				
			}
			if (GpsMgr == null)
			{
				// 인스턴스가 없으면 생성해준다.
				GameObject singleton = new GameObject("GPSManager");
				GpsMgr = singleton.AddComponent(typeof(GPSManager)) as GPSManager;
				
				// 유니티 엔진 최상단의 맨 마지막에 넣어서 삭제 되지 않도록한다.
				Managers.DontDestory(GpsMgr);
			}
			return GpsMgr;
		}
	}
    

	/// <summary>
	/// Validates a server certificate.
	/// </summary>
	/// <returns><c>true</c>, if certificate was validated, <c>false</c> otherwise.</returns>
	/// <param name="sender">Sender.</param>
	/// <param name="cert">Cert.</param>
	/// <param name="chain">Chain.</param>
	/// <param name="sslPolicyErrors">Ssl policy errors.</param>
	public static bool ValidateCertificate(System.Object sender, X509Certificate cert, X509Chain chain, SslPolicyErrors sslPolicyErrors)
	{
		return sslPolicyErrors == SslPolicyErrors.None;
	} // end ValidateCertificate
	

	public void GpsStart()
	{
		// Guests never start location services, so nothing is read or reported for them.
		if(KakaoManager.bGuest)
			return;
		
		StartCoroutine(InitGPS());
	}
	
	public IEnumerator InitGPS()
	{
		if(!Input.location.isEnabledByUser)
		{
			debugMessage = "GPS not available";
			yield break;
		}
		
		Input.location.Start();
		
		// Wait until service initializes
		int maxWait = 20;
		while (Input.location.status == LocationServiceStatus.Initializing && maxWait > 0) 
		{
			yield return new WaitForSeconds(1);
			maxWait--;
		}
		
		// maxWait reaches zero only after 20 one-second waits with the service still initializing.
		if(maxWait < 1)
		{
			debugMessage = "GPS Init TimeOut " + Input.location.status;

			Managers.Packet.sendGpsLoad(2);
			yield break;
		}
		
		if (Input.location.status == LocationServiceStatus.Failed)
		{
			debugMessage = "GPS Init Failed";
			Managers.Packet.sendGpsLoad(2);
		}		
		else
		{
			// RetrieveGPSData is private and reached only by this name, so renaming it breaks the
			// call; RequireReceiver logs an error if nothing on this GameObject has it.
			SendMessage("RetrieveGPSData", SendMessageOptions.RequireReceiver);
		}
	}
	
	
	void RetrieveGPSData()
	{
		locationInfo = Input.location.lastData;
		debugMessage = "::"+locationInfo.latitude + ", " + locationInfo.longitude;
		// One reading is enough, so the service stops right after it.
		Input.location.Stop();
		
		StartCoroutine(GetAddress());
	}
	
	
	private IEnumerator GetAddress()
	{
		string request = string.Format("http://maps.googleapis.com/maps/api/geocode/xml?latlng={0},{1}&sensor=true&language=ko", locationInfo.latitude, locationInfo.longitude);
		WWW w = new WWW(request);
		yield return w;
		
		// 주소를 받지 못하면 읽을 것이 없으니 실패로 알린다.
		if (w.error != null)
		{
			debugMessage = w.error;
			Managers.Packet.sendGpsLoad(2);
			yield break;
		}
		
		string status = string.Empty;
        
        	XmlReader reader = XmlReader.Create(new StringReader(w.text)); // xml parser를 통하여 원하는 node에 저장
        
        reader.ReadToFollowing("GeocodeResponse"); //최상위 관계를 찾음.
        
        reader.ReadToFollowing("status");
        status = reader.ReadElementString();

		// A case-insensitive match on "OK"; any other status clears the address and keeps the
		// status text in debugMessage.
		if(string.Compare(status, "OK", true) != 0)
		{
			address = string.Empty;
			debugMessage = status;
		}
		else
		{
			{
        			reader.ReadToFollowing("result");
        			reader.ReadToFollowing("formatted_address");
				
				//여기 저장해 주세요. 
				address = reader.ReadElementString();
				// The third space-separated word (index 2) is sent as the district; a shorter address sends its last word.
				string[] strAddress = address.Split(' ');
				#region 프로토콜 센드
				sendPck_GpsUpdate sgpup = new sendPck_GpsUpdate();
				
				// Byte casts keep only the low 8 bits, so a length of 300 becomes 44.
				sgpup.byNameLen = (byte)Managers.StrLength(Managers.FamilyData.szName);
				sgpup.szName = Managers.FamilyData.szName;
				sgpup.byUrlLen = (byte)Managers.StrLength(Managers.FamilyData.Url);
				sgpup.szUrl = Managers.FamilyData.Url;
				sgpup.byAddrLen = (byte)Managers.StrLength(strAddress[Mathf.Min(2, strAddress.Length - 1)]);
				sgpup.szAddr = strAddress[Mathf.Min(2, strAddress.Length - 1)];
				
				sgpup.fx = locationInfo.latitude;
				sgpup.fy = locationInfo.longitude;
				
				Managers.Packet.sendGpsUpdate(sgpup);
				// Load result 1 means success; the init failure paths send 2.
				Managers.Packet.sendGpsLoad(1);
				#endregion 
			}
		}
	}
}
