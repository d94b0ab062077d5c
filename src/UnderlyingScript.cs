/*
 * Keeps one persistent UI and scene controller across scene loads, through which panels, canvases,
 * sound settings and scene changes pass. It reads sound flags from variable_bouquet[123] and
 * [124], loads the garage scene on start, and handles every later sceneLoaded event to show the
 * vehicle UI and hide the loading panel. Sceneload, SceneLoadGarage and Preparation each show the
 * loading panel and end any active crane, loader or tow helper before switching scenes, and
 * Sceneload also saves through UnitScript when more than 600 seconds have passed. Switch swaps
 * between the map view and the vehicle view, and OpenPanel and ClosePanel keep at most one panel
 * tagged tag_panel open.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UnderlyingScript : MonoBehaviour
{
    /// <summary>
    /// Set in Awake with no guard, so the last instance to wake replaces any earlier one.
    /// </summary>
    public static UnderlyingScript Instance;

    public Image sound_button;
    public Image music_button;

    public Sprite sound_on;
    public Sprite sound_off;
    public Sprite music_on;
    public Sprite music_off;

    public Transform basis_transform;

    public GameObject map_canvas;
    public GameObject transport_canvas;
    public GameObject common_canvas;
    public GameObject economy_go;
    public GameObject music_go;
    public GameObject loading_panel;
    public GameObject garage_panel;
    public GameObject store_panel;
    public GameObject warning_cash;
    public GameObject warning_count;
    public GameObject warning_connect;
    public GameObject switch_button;
    public GameObject look_button;

    public MusicScript music_script;
    public CameraScript camera_script;
    public ControlScript control_script;

    public TowScript tow_script;
    public CraneScript crane_script;
    public LoaderScript loader_script;

    /// <summary>
    /// Seconds added each frame in Update; Sceneload saves and resets it once it passes 600.
    /// </summary>
    private float timer_timer;

    private void Awake()
    {
        Instance = this;

        // Object survives scene changes, so its canvases and the sceneLoaded handler remain in
        // place for every later scene.
        DontDestroyOnLoad(gameObject);

        // -1 means the garage state; Preparation sets it to 0 and ClickGarage reads it.
        SingletonScript.crossway_index = -1;

        Application.targetFrameRate = 30;
    }

    private void Start()
    {
        // variable_bouquet[124] == 1 means music off and [123] == 1 means sound off, as
        // SwitchMusic and SwitchSound write them.
        if (SingletonScript.variable_bouquet[124] == 1)
        {
            music_button.sprite = music_off;
        }

        // Music object starts only when both sound and music are on; with sound off, all audio is
        // muted through the listener volume.
        if (SingletonScript.variable_bouquet[123] == 0)
        {
            if (SingletonScript.variable_bouquet[124] == 0)
            {
                music_go.SetActive(true);
            }
        }
        else
        {
            AudioListener.volume = 0f;
            sound_button.sprite = sound_off;
        }

        // Subscribed before LoadScene so the garage scene's load also reaches OnSceneloaded.
        SceneManager.sceneLoaded += OnSceneloaded;
        SceneManager.LoadScene("SceneGarage");
    }

    /// <summary>
    /// 씬 로딩
    /// </summary>
    /// <param name="scene_string">씬 이름</param>
    public void Sceneload(string scene_string)
    {
        loading_panel.SetActive(true);

        // Closing panels and canvases before the load keeps them hidden behind the loading panel
        // during the switch.
        ClosePanel();

        map_canvas.SetActive(false);
        common_canvas.SetActive(false);

        // 견인차
        if (crane_script.gameObject.activeSelf)
        {
            crane_script.Completion();
        }

        // 로더
        if (loader_script.gameObject.activeSelf)
        {
            loader_script.Completion();
        }

        // 캐리어
        if (tow_script.gameObject.activeSelf)
        {
            // Both tow flags are cleared before the object is disabled, so it is not carrying
            // stale state when enabled again.
            tow_script.tow_fix = false;
            tow_script.tow_call = false;
            tow_script.gameObject.SetActive(false);
        }

        // Vehicle and trailer are reset to their start pose and the camera to the vehicle's zoom
        // before the new scene appears.
        SingletonScript.transport_script.Preparation();
        SingletonScript.trailer_script.Preparation();

        camera_script.Preparation();
        Camera.main.orthographicSize = SingletonScript.transport_script.camera_size;

        // 600마다 저장
        if (timer_timer > 600)
        {
            UnitScript.Instance.Save();
            timer_timer = 0;
        }

        SceneManager.LoadScene(scene_string);
    }

    /// <summary>
    /// 씬 로딩 완료
    /// </summary>
    private void OnSceneloaded(Scene scene, LoadSceneMode mode)
    {
        // Waits for finalizers, then forces a collection, on every scene load while the previous
        // scene's objects are released.
        System.GC.WaitForPendingFinalizers();
        System.GC.Collect();

        // 게임씬에서 출발
        if (scene.buildIndex > 30)
        {
            basis_transform.gameObject.SetActive(true);

            transport_canvas.SetActive(true);
            switch_button.SetActive(true);
        }

        // Music is restarted only when both the sound flag and the music flag are zero.
        if ((SingletonScript.variable_bouquet[123] == 0 && SingletonScript.variable_bouquet[124] == 0))
        {
            music_script.Preparation();
        }

        // 관리자, 운송수단 고르기, 게임씬
        if (scene.buildIndex == 1 || scene.buildIndex == 3 || scene.buildIndex > 15)
        {
            loading_panel.SetActive(false);
        }
    }

    private void Update()
    {
        timer_timer += Time.deltaTime;
    }

    /// <summary>
    /// 차고 클릭
    /// </summary>
    public void ClickGarage()
    {
        // In the garage state, clicking only closes the map and sets a 5.5 zoom; otherwise the
        // garage confirmation panel opens.
        if (SingletonScript.crossway_index == -1)
        {
            Camera.main.orthographicSize = 5.5f;
            map_canvas.SetActive(false);
        }
        else
        {
            garage_panel.SetActive(true);
        }
    }

    /// <summary>
    /// 차고씬 로딩
    /// </summary>
    public void SceneLoadGarage()
    {
        loading_panel.SetActive(true);

        SingletonScript.crossway_index = -1;

        ClosePanel();

        economy_go.SetActive(false);
        map_canvas.SetActive(false);
        switch_button.SetActive(false);

        // 견인차
        if (crane_script.gameObject.activeSelf)
        {
            crane_script.Completion();
        }

        // 로더
        if (loader_script.gameObject.activeSelf)
        {
            loader_script.Completion();
        }

        // 캐리어
        if (tow_script.gameObject.activeSelf)
        {
            tow_script.tow_fix = false;
            tow_script.tow_call = false;
            tow_script.gameObject.SetActive(false);
        }

        // Current vehicle and trailer are destroyed, not reset, because the garage scene starts
        // without them.
        Destroy(SingletonScript.trailer_script.gameObject);
        Destroy(SingletonScript.transport_script.gameObject);

        SceneManager.LoadScene("SceneGarage");
    }

    /// <summary>
    /// 차고 및 운송수단 UI 스위치
    /// </summary>
    /// <param name="is_map"></param>
    public void Switch(bool is_map)
    {
        ClosePanel();

        // Map view hides the vehicle scene objects and uses zoom 5; vehicle view restores the
        // vehicle's camera_size and its objects.
        if (is_map)
        {
            transport_canvas.SetActive(false);
            SingletonScript.scene_transform.gameObject.SetActive(false);
            basis_transform.gameObject.SetActive(false);

            Camera.main.orthographicSize = 5f;
            map_canvas.SetActive(true);
            common_canvas.SetActive(true);

        }
        else
        {
            map_canvas.SetActive(false);
            common_canvas.SetActive(false);

            Camera.main.orthographicSize = SingletonScript.transport_script.camera_size;
            basis_transform.gameObject.SetActive(true);
            SingletonScript.scene_transform.gameObject.SetActive(true);

            transport_canvas.SetActive(true);
        }
    }

    /// <summary>
    /// 출발
    /// </summary>
    public void Preparation()
    {
        loading_panel.SetActive(true);

        SingletonScript.crossway_index = 0;
        Camera.main.orthographicSize = 5f;
        // Scene name is built from variable_bouquet[120]; for example a value of 3 loads
        // "Transport_3".
        SceneManager.LoadScene("Transport_" + SingletonScript.variable_bouquet[120]);
    }

    /// <summary>
    /// 게임씬 로딩 완료
    /// </summary>
    public void Completion()
    {
        map_canvas.SetActive(true);
        economy_go.SetActive(true);

        // Look button is shown only when SingletonScript.trailer_index is 0.
        if (SingletonScript.trailer_index == 0)
        {
            look_button.SetActive(true);
        }
        else
        {
            look_button.SetActive(false);
        }

        control_script.Preparation();
        // Camera offset is reset to (0, 0, -10) so the camera sits behind the 2D plane.
        camera_script.difference = new Vector3(0, 0, -10);
    }

    /// <summary>
    /// 효과음 변경
    /// </summary>
    public void SwitchSound()
    {
        // 켬
        if (SingletonScript.variable_bouquet[123] > 0)
        {
            if (SingletonScript.variable_bouquet[124] == 0)
            {
                music_go.SetActive(true);
            }
            AudioListener.volume = 1f;

            SingletonScript.variable_bouquet[123] = 0;
            sound_button.sprite = sound_on;
        }
        // 끔
        else
        {
            if (SingletonScript.variable_bouquet[124] == 0)
            {
                music_go.SetActive(false);
            }

            AudioListener.volume = 0f;

            SingletonScript.variable_bouquet[123] = 1;
            sound_button.sprite = sound_off;
        }
    }

    /// <summary>
    /// 배경음악 변경
    /// </summary>
    public void SwitchMusic()
    {
        // 켬
        if (SingletonScript.variable_bouquet[124] > 0)
        {
            if (SingletonScript.variable_bouquet[123] == 0)
            {
                music_go.SetActive(true);
            }

            SingletonScript.variable_bouquet[124] = 0;
            music_button.sprite = music_on;
        }
        // 끔
        else
        {
            if (SingletonScript.variable_bouquet[123] == 0)
            {
                music_go.SetActive(false);
            }

            SingletonScript.variable_bouquet[124] = 1;
            music_button.sprite = music_off;
        }
    }

    /// <summary>
    /// 개인정보 보호정책
    /// </summary>
    public void Privacy()
    {
        Application.OpenURL("https://studio.example/privacy");
    }

    /// <summary>
    /// Google Play
    /// </summary>
    public void GamePage()
    {
        Application.OpenURL("http://play.google.com/store/apps/dev?id=DEVELOPER_ID");
    }


    /// <summary>
    /// 패널 닫기
    /// </summary>
    public void ClosePanel()
    {
        // FindGameObjectsWithTag returns only active objects, so only currently open panels are
        // hidden.
        if (GameObject.FindGameObjectsWithTag("tag_panel").Length > 0)
        {
            GameObject[] tag_panel = GameObject.FindGameObjectsWithTag("tag_panel");

            for (int unit_unit = 0; unit_unit < tag_panel.Length; unit_unit++)
            {
                tag_panel[unit_unit].SetActive(false);
            }
        }
    }

    /// <summary>
    /// 패널 열기
    /// </summary>
    /// <param name="panel_go">패널 오브젝트</param>
    public void OpenPanel(GameObject panel_go)
    {
        // Closing first leaves panel_go as the only open tagged panel.
        ClosePanel();
        panel_go.SetActive(true);
    }

    /// <summary>
    /// 어플 종료
    /// </summary>
    public void Quit()
    {
        Application.Quit();
    }
}
