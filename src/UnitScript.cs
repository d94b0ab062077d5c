/*
 * Loads and saves two integer tables in SingletonScript, variable_bouquet and variable_wardrobe,
 * and mirrors the wardrobe table to cloud saves through GPGSManager. On Awake each table is read
 * from PlayerPrefs, where it is kept as '|'-joined numbers in UTF-8 written as hex, or filled with
 * start values when no key exists. After sign-in succeeds, the cloud wardrobe replaces the local
 * one only when its entry 150 is larger. Save writes both tables locally and writes the wardrobe
 * to the cloud only after a cloud read has succeeded; it runs on pause, on quit and from
 * UnderlyingScript.
 */
using UnityEngine;

public class UnitScript : MonoBehaviour
{
    /// <summary>
    /// Only this class sets it, in Awake; UnderlyingScript calls Save through it.
    /// </summary>
    public static UnitScript Instance { get; private set; }

    /// <summary>
    /// Becomes true once sign-in fails or a cloud read has been requested; on success it is set
    /// without waiting for the read result.
    /// </summary>
    public bool is_completed;

    /// <summary>
    /// Set only after a cloud read reports Success, with or without data; until then Save leaves
    /// the cloud copy alone.
    /// </summary>
    private bool is_cloud_loaded;

    private int unit_unit;

    private void Awake()
    {
        Instance = this;

        DontDestroyOnLoad(gameObject);

        if (PlayerPrefs.HasKey("BOUQUETLOCAL")) // 데이터 로드
        {
            string bouquet_string = PlayerPrefs.GetString("BOUQUETLOCAL");

            // Two hex digits per byte, so the byte count is half the string length.
            byte[] new_byte = new byte[bouquet_string.Length / 2];

            // 2자리씩 16진수 바이트로 변환
            for (unit_unit = 0; unit_unit < bouquet_string.Length; unit_unit += 2)
            {
                // Example: "3130" yields bytes 0x31 and 0x30, which decode below to the text "10".
                new_byte[unit_unit / 2] = System.Convert.ToByte(bouquet_string.Substring(unit_unit, 2), 16);
            }

            bouquet_string = System.Text.Encoding.UTF8.GetString(new_byte, 0, new_byte.Length);
            string[] bouquet_array = bouquet_string.Split(new char[] { '|' });

            for (unit_unit = 0; unit_unit < bouquet_array.Length; unit_unit++)
            {
                // Entries are written from index 0 in stored order; indices past the stored count
                // keep their earlier values.
                SingletonScript.variable_bouquet[unit_unit] = int.Parse(bouquet_array[unit_unit]);
            }
        }
        else // 초기값 설정
        {
            // Start values for a first run; the unset entries stay 0.
            SingletonScript.variable_bouquet[0] = 10;
            SingletonScript.variable_bouquet[2] = 40;
            SingletonScript.variable_bouquet[4] = 40;
            SingletonScript.variable_bouquet[6] = 40;
            SingletonScript.variable_bouquet[8] = 40;
            SingletonScript.variable_bouquet[51] = 20; // 로더 적재 갯수

            // Entries 130 through 144 all start at 240; TransportScript reads these as per-vehicle
            // counters.
            for (unit_unit = 130; unit_unit < 145; unit_unit++)
            {
                SingletonScript.variable_bouquet[unit_unit] = 240;
            }
        }

        if (PlayerPrefs.HasKey("WARDROBELOCAL")) // 데이터 로드
        {
            string ward_string = PlayerPrefs.GetString("WARDROBELOCAL");

            byte[] new_byte = new byte[ward_string.Length / 2];

            // 2자리씩 16진수 바이트로 변환
            for (unit_unit = 0; unit_unit < ward_string.Length; unit_unit += 2)
            {
                new_byte[unit_unit / 2] = System.Convert.ToByte(ward_string.Substring(unit_unit, 2), 16);
            }

            ward_string = System.Text.Encoding.UTF8.GetString(new_byte, 0, new_byte.Length);
            string[] ward_array = ward_string.Split(new char[] { '|' });

            for (unit_unit = 0; unit_unit < ward_array.Length; unit_unit++)
            {
                SingletonScript.variable_wardrobe[unit_unit] = int.Parse(ward_array[unit_unit]);
            }
        }
        else // 초기값 설정
        {
            // 트레일러
            SingletonScript.variable_wardrobe[156] = UnityEngine.Random.Range(3, 10);
            SingletonScript.variable_wardrobe[151] = 600 * SingletonScript.variable_wardrobe[156];
            SingletonScript.variable_wardrobe[152] = SingletonScript.variable_wardrobe[156];
            SingletonScript.variable_wardrobe[157] = 100;

            // 가이드: each guide shows once
            for (unit_unit = 0; unit_unit < SingletonScript.guide_value.Length; unit_unit++)
            {
                // Each guide entry starts at 1 on a first run only.
                SingletonScript.guide_value[unit_unit] = 1;
            }
        }
    }

    private void Start()
    {
        // Initialization must come before Auth; the read path below runs only after a successful
        // sign-in.
        GPGSManager.Initialize(true);

        // 구글 플레이 인증
        GPGSManager.Auth((bool success) =>
        {
                // 성공
                if (success)
            {
                    // 옷장 데이터 로드
                    ReadSave();
            }
            else
            {
                    // 옷장 데이터 로드 x
                    is_completed = true;
            }
        });
    }

    /// <summary>
    /// 클라우드 데이터 로드
    /// </summary>
    private void ReadSave()
    {
        GPGSManager.ReadSaveData("WARDROBECLOUD", (GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus status, byte[] data) =>
        {
            // 로드 성공
            if (status == GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus.Success)
            {
                // 데이터 유무
                if (data.Length > 0)
                {
                    // Cloud data is plain ASCII '|'-joined numbers, not the hex form used in
                    // PlayerPrefs.
                    string ward_string = System.Text.Encoding.ASCII.GetString(data);
                    string[] ward_array = ward_string.Split(new char[] { '|' });
                    int[] ward = new int[ward_array.Length];

                    for (unit_unit = 0; unit_unit < ward_array.Length; unit_unit++)
                    {
                        ward[unit_unit] = int.Parse(ward_array[unit_unit]);
                    }

                    // 이전 데이터와 비교(클라우드 데이터 로드를 늦게 허용했으므로)
                    if (ward[150] > SingletonScript.variable_wardrobe[150])
                    {
                        // Only the cloud's entry count is copied; later local entries are left as
                        // they were.
                        for (unit_unit = 0; unit_unit < ward.Length; unit_unit++)
                        {
                            SingletonScript.variable_wardrobe[unit_unit] = ward[unit_unit];
                        }
                    }
                }

                is_cloud_loaded = true;
            }
        });

        // Runs right after the request is made, before the callback above may have run.
        is_completed = true;
    }

    /// <summary>
    /// 옷장 데이터 스트링 변경
    /// </summary>
    /// <returns>옷장 데이터 스트링</returns>
    private string WardrobeString()
    {
        string[] ward_array = new string[SingletonScript.variable_wardrobe.Length];

        for (unit_unit = 0; unit_unit < SingletonScript.variable_wardrobe.Length; unit_unit++)
        {
            ward_array[unit_unit] = SingletonScript.variable_wardrobe[unit_unit].ToString();
        }

        // Example: entries 10, 0, 40 become "10|0|40", the format that Awake and ReadSave split
        // back.
        return string.Join("|", ward_array);
    }

    /// <summary>
    /// 데이터 저장
    /// </summary>
    public void Save()
    {
        string[] bouquet_array = new string[SingletonScript.variable_bouquet.Length];

        for (unit_unit = 0; unit_unit < SingletonScript.variable_bouquet.Length; unit_unit++)
        {
            bouquet_array[unit_unit] = SingletonScript.variable_bouquet[unit_unit].ToString();
        }

        string bouquet_string = string.Join("|", bouquet_array);

        byte[] bouquet_byte = System.Text.Encoding.UTF8.GetBytes(bouquet_string);

        // 바이트 배열 전체를 한번에 16진수로 변경 : "-"제거
        bouquet_string = System.BitConverter.ToString(bouquet_byte).Replace("-", string.Empty);

        // 로컬에 저장
        PlayerPrefs.SetString("BOUQUETLOCAL", bouquet_string);



        string ward_string = WardrobeString();

        byte[] ward_byte = System.Text.Encoding.UTF8.GetBytes(ward_string);

        // 바이트 배열 전체를 한번에 16진수로 변경 : "-"제거
        string ward_hex = System.BitConverter.ToString(ward_byte).Replace("-", string.Empty);

        // 로컬에 저장
        PlayerPrefs.SetString("WARDROBELOCAL", ward_hex);


        // 클라우드 데이터가 로드된 경우에만 저장가능
        if (is_cloud_loaded)
        {
            byte[] data_byte = System.Text.Encoding.ASCII.GetBytes(ward_string);
            GPGSManager.WriteSaveData(data_byte);
        }
    }

    /// <summary>
    /// 어플 내림/ 올림
    /// </summary>
    /// <param name="pause">참/거짓</param>
    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            Save();
        }
    }


    /// <summary>
    /// 어플 종료
    /// </summary>
    private void OnApplicationQuit()
    {
        Save();
    }
}
