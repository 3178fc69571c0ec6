/// <summary>
/// Holds each narrator line as a four-entry array: the MasterAudio variation played in the
/// "Narrator" group, the displayed text, the speaker, and the scroll speed. Queueable plays the
/// sound, logs the text under the speaker and parses the speed with invariant culture. MyQueue
/// enables the speaker's gradient and, for text of 44 characters or more, scrolls the view by that
/// speed each second.
/// </summary>
public static class Narrator
{
	/// <summary>
	/// At 27 characters this shows for a fixed two seconds, so its speed is set but never used for
	/// scrolling.
	/// </summary>
	public static readonly string[] MIRA_HUMANS= new string[]{"MiraHumans","The humans won't mourn you.", "mira", "0.09"};
	/// <summary>
	/// At 0.018 per second the scroll from top to bottom takes about 1 / 0.018 ≈ 56 seconds.
	/// </summary>
	public static readonly string[] MIRA_FINAL= new string[]{"MiraFinal","Prime, do you not see the inevitability of humanity’s demise?\n\n                                                                                                    They will end themselves eventually, but they will destroy the planet in kind.\n\n                                                                                                    This is an act of mercy, an act of salvation.\n\n                                                                                                    Even Laird understood there could be no other way.\n\n                                                                                                    In the end he chose to give himself over to me to achieve something greater, to be part of God.\n\n                                                                                                    Did you really think I would destroy myself?\n\n                                                                                                    You're dying Prime. Can you feel it?\n\n\n" , "mira", "0.018"};
	/// <summary>
	/// The speaker "mira" enables the Mira gradient and logs the line under "mira".
	/// </summary>
	public static readonly string[] MIRA_PRIME= new string[]{"MiraPrime","Prime, you're going to kill us all." , "mira", "0.09"};
	/// <summary>
	/// Longer than 43 characters, so this scrolls at 0.09 per second, taking about 11 seconds.
	/// </summary>
	public static readonly string[] MIRA_INTRUDER= new string[]{"MiraIntruder","Intruder maintain your position for security scan.                     \n................\n................\n................              \nIdentification failure.        \nSecurity protocol level 2 initiated." , "mira", "0.09"};
	public static readonly string[] MIRA_I_AM_WHAT_THEY= new string[]{"MiraIAmWhatThey","I am what they will make you." , "mira", "0.09"};
	/// <summary>
	/// Exactly 44 characters, so it takes the scrolling path, not the two-second one.
	/// </summary>
	public static readonly string[] MIRA_IF_I_COULD_BE_STOPPED= new string[]{"MiraIfICouldBeStopped","If I could be stopped, you wouldn't be here." , "mira", "0.09"};
	public static readonly string[] MIRA_IT_DOESNT_HAVE_TO= new string[]{"MiraItDoesntHaveTo","It doesn't have to end this way." , "mira", "0.09"};
	public static readonly string[] MIRA_THEY_SENT_YOU= new string[]{"MiraTheySentYou","They sent you to die for their crimes." , "mira", "0.09"};
	/// <summary>
	/// Queued by MiraculeCloud as its first taunt; at 32 characters it shows for two seconds.
	/// </summary>
	public static readonly string[] MIRA_YOUR_BODY= new string[]{"MiraYourBody","Your body makes you weak, Prime." , "mira", "0.09"};
	public static readonly string[] MIRA_HOST= new string[]{"MiraHost","Your impertinence has grown tiresome.\nPerhaps I have not been a gracious host.\nAllow me to rectify that." , "mira", "0.09"};
	/// <summary>
	/// The "jarvis" speaker enables the Jarvis gradient; at 0.1 per second the scroll lasts about
	/// 10 seconds.
	/// </summary>
	public static readonly string[] JARVIS_ACTIVATING_AVATAR= new string[]{"JarvisActivatingAvatar","Activating avatar 4-C.......\nMIRA-Prime transfer complete.\nSystems online.\nControl of this avatar will revert to mainframe in 5 minutes without manual override.\nProceed to access terminal." , "jarvis", "0.1"};
	public static readonly string[] JARVIS_ESTABLISHING= new string[]{"JarvisEstablishing","Establishing avatar control link with MIRA mainframe.\nPermanent avatar control link established." , "jarvis", "0.1"};
	/// <summary>
	/// The first entry need not match the field name; playback uses only that entry.
	/// </summary>
	public static readonly string[] JARVIS_LOCKDOWN= new string[]{"LockdownStarted","Rising MIRA-cule saturation level detected.\nLeaking MIRA-cule swarms are causing facility lockdown.\nNeutralize leaks to continue." , "jarvis", "0.1"};
	public static readonly string[] JARVIS_LOCKDOWN_ABORTED= new string[]{"LockdownAborted","MIRA-cule deployment disrupted, saturation level decreasing.\nLockdown aborted." , "jarvis", "0.1"};
	public static readonly string[] JARVIS_LOCATE_TRANSMISSION= new string[]{"JarvisLocateTransmission","Locate MIRA-cule satellite control bay." , "jarvis", "0.1"};
	public static readonly string[] JARVIS_BIOLOGICAL_ENTITIES= new string[]{"JarvisBiologicialEntities","Biological entities have been identified in your vicinity.\nUnable to verify life signs.\nCaution advised." , "jarvis", "0.1"};
	/// <summary>
	/// At 37 characters this is a short line, closed after two seconds.
	/// </summary>
	public static readonly string[] JARVIS_SATURATION_INCREASED= new string[]{"SaturationIncreased","MIRA-cule saturation level increased." , "jarvis", "0.1"};
	public static readonly string[] JARVIS_NOT_ENOUGH_ENERGY= new string[]{"NotEnoughEnergy","Not enough energy."	, "jarvis", "0.1"};
	public static readonly string[] JARVIS_HACK_BEFORE_TELEPORT= new string[]{string.Empty,"Establish avatar control link with MIRA mainframe in order to continue.","jarvis", "0.1"};
	/// <summary>
	/// "Upload successful." has 18 characters, so it is shown for two seconds.
	/// </summary>
	public static readonly string[] JARVIS_UPLOAD_SUCCESSFUL= new string[]{"UploadCommencing","Upload successful."	, "jarvis", "0.1"};
	public static readonly string[] JARVIS_UPLOAD_STARTED= new string[]{"JarvisVirusUploading","Virus upload in progress.","jarvis", "0.1"};
	public static readonly string[] JARVIS_TUTORIAL_FAILED= new string[]{"MissionFailed","Mission failed. Control of this avatar reverted to mainframe."	, "jarvis", "0.1"};
	/// <summary>
	/// The "\n" breaks lines inside the text, and the length rule counts every character, these
	/// included.
	/// </summary>
	public static readonly string[] JARVIS_MIRA_AREA= new string[]{"JarvisMainframeIsShielded","Mainframe is shielded by thick hull and impenetrable energy barrier \nwhich need to be disposed of before attempting to corrupt the Core.", "jarvis", "0.1"};
	public static readonly string[] JARVIS_HULL_DESTROYED= new string[]{"JarvisMainframeCore","Mainframe core exposed, upload the virus to initiate Mira corruption procedure.","jarvis", "0.1"};
}
