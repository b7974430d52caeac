using UnityEngine;

/// <summary>
/// Polls Unity's legacy network connection tester and records whether NAT punchthrough should be
/// used.
/// </summary>
public class CheckNetConnections : MonoBehaviour
{
	public GameObject IapWindow1;
	public GameObject IapWindow2;
	public GameObject PleaseWait1;
	public GameObject Pleasewait2;

	bool doneTesting = false;
	bool probingPublicIP = false;
	bool useNat = false;
	float timer = 0.0F;
	string testStatus = "Testing network connection capabilities.";
	string testMessage = "Test in progress";
	string shouldEnableNatMessage = string.Empty;
	int serverPort = 9999;
	ConnectionTesterStatus connectionTestResult = ConnectionTesterStatus.Undetermined;

	/// <summary>
	/// Test the Network Connection
	/// </summary>
	/// <param name="i"></param>
	public void TestConnection(int i)
	{
		// Start/Poll the connection test, report the results in a label and
		// react to the results accordingly
		connectionTestResult = Network.TestConnection();
		switch (connectionTestResult)
		{
			case ConnectionTesterStatus.Error:
				testMessage = "Problem determining NAT capabilities";
				doneTesting = true;
				break;

			// Keeps doneTesting false so the caller polls again.
			case ConnectionTesterStatus.Undetermined:
				testMessage = "Undetermined NAT capabilities";
				doneTesting = false;
				break;

			case ConnectionTesterStatus.PublicIPIsConnectable:
				testMessage = "Directly connectable public IP address.";
				useNat = false;
				doneTesting = true;
				break;

			// This case is a bit special as we now need to check if we can
			// circumvent the blocking by using NAT punchthrough
			case ConnectionTesterStatus.PublicIPPortBlocked:
				testMessage = "Non-connectable public IP address (port " +
					   serverPort +
					   " blocked), running a server is impossible.";
				useNat = false;
				// If no NAT punchthrough test has been performed on this public
				// IP, force a test
				if (!probingPublicIP)
				{
					connectionTestResult = Network.TestConnectionNAT();
					probingPublicIP = true;
					testStatus = "Testing if blocked public IP can be circumvented";
					timer = Time.time + 10;
				}
				// NAT punchthrough test was performed but we still get blocked
				else if (Time.time > timer)
				{
					probingPublicIP = false;         // reset
					useNat = true;
					doneTesting = true;
				}

				break;

			// Neither this case nor the default sets doneTesting, so the test stays open.
			case ConnectionTesterStatus.PublicIPNoServerStarted:
				testMessage = "Public IP address but server not initialized, " +
					   "it must be started to check server accessibility. Restart " +
					   "connection test when ready.";
				break;

			case ConnectionTesterStatus.LimitedNATPunchthroughPortRestricted:
				testMessage = "Limited NAT punchthrough capabilities. Cannot " +
					   "connect to all types of NAT servers. Running a server " +
					   "is ill advised as not everyone can connect.";
				useNat = true;
				doneTesting = true;
				break;

			case ConnectionTesterStatus.LimitedNATPunchthroughSymmetricNAT:
				testMessage = "Limited NAT punchthrough capabilities. Cannot " +
					  "connect to all types of NAT servers. Running a server " +
					  "is ill advised as not everyone can connect.";
				useNat = true;
				doneTesting = true;
				break;

			case ConnectionTesterStatus.NATpunchthroughAddressRestrictedCone:
			case ConnectionTesterStatus.NATpunchthroughFullCone:
				testMessage = "NAT punchthrough capable. Can connect to all " +
					  "servers and receive connections from all clients. Enabling " +
					  "NAT punchthrough functionality.";
				useNat = true;
				doneTesting = true;
				break;

			default:
				testMessage = "Error in test routine, got " + connectionTestResult;
				break;
		}
	}
}
