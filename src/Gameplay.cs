/*
 * Runs a cup-and-coin shuffle game. StartGame lowers the cups, hides the coin and calls Count,
 * which picks two different cups and sets Move. Update then starts Mesh coroutines that move that
 * pair into each other's places, and Mesh ends each round by incrementing i and setting Stop.
 * Update either starts another round through Count or, once i equals peremesh, shows the coin and
 * checks a click for a win or a loss.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

public class Gameplay : MonoBehaviour
{
    public GameObject[] containers;
    public Transform pos1, pos2, posdown, posup, conpos1, conpos2;
    public GameObject Coin;
    /// <summary>
    /// i counts finished rounds against peremesh. It goes up once more after a guess, so neither
    /// branch in Update runs again.
    /// </summary>
    public int peremesh, con1, con2, i, coinpos;
    public bool Move;
    public bool Stop;
    public bool hited;
    public Text Itog;
    public GameObject restart;
    public float speed = 0.1f;

    void Awake()
    {
        Coin.transform.position = new Vector3(containers[coinpos].transform.position.x, -0.4f, 0);
    }

    void Start()
    {
        // Awake has already placed the coin using the inspector value of coinpos, but Update moves
        // it under the cup chosen here from the first frame on.
        coinpos = Random.Range(0, containers.Length);
    }

    void Update()
    {
        Coin.transform.position = new Vector3(containers[coinpos].transform.position.x, -0.4f, 0);

        if (Move == true)
        {
            // A new Mesh starts on every frame while Move is true. Each one moves the pair one
            // step, and the first to finish its 0.5 s wait ends the round.
            StartCoroutine(Mesh());
        }
        if (Stop == true)
        {
            StopAllCoroutines();
            if (i < peremesh)
            {
                Count();

            }
            if (i == peremesh)
            {
                Coin.SetActive(true);
                Itog.text = "Выберите стакан";
                if (Input.GetMouseButtonDown(0))
                {
                    Vector3 v = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 1f);
                    Ray ray = Camera.main.ScreenPointToRay(v);
                    // RaycastAll returns every collider along the ray, so one click can lift a cup
                    // and also hit the coin under it.
                    RaycastHit[] hits = Physics.RaycastAll(ray, float.PositiveInfinity);
                    foreach (RaycastHit hit in hits)
                    {
                        if (hit.transform.tag == "Stakan")
                        {
                            hit.transform.Translate(new Vector3(0f, 0.5f, 0f));
                        }
                        if(hit.transform.tag == "Coin")
                        {
                            Itog.text = "Вы победили!";
                            hited = true;
                            restart.SetActive(true);
                            i++;
                        }
                        
                    }
                    if(hited == false)
                    {
                        Itog.text = "Вы проиграли";
                        restart.SetActive(true);
                        i++;
                    }
                }
            }
        }
        
    }
    public void Count()
    {
        Stop = false;
        con1 = Random.Range(0, containers.Length);
        con2 = Random.Range(0, containers.Length);
        // The loop redraws con2 until it differs from con1, so it never ends if there are fewer
        // than two containers.
        if (con1 == con2)
        {
            while (con1 == con2)
            {
                con2 = Random.Range(0, containers.Length);
            }
        }
        pos1.position = posup.transform.position;
        pos2.position = posdown.transform.position;
        conpos1.transform.position = containers[con1].transform.position;
        conpos2.transform.position = containers[con2].transform.position;
        Move = true;
    }
    IEnumerator Mesh()
    {
        containers[con1].transform.position = Vector3.MoveTowards(containers[con1].transform.position, pos1.position, speed * Time.deltaTime);
        containers[con2].transform.position = Vector3.MoveTowards(containers[con2].transform.position, pos2.position, speed * Time.deltaTime);

        // Once con2 reaches posdown, each cup is sent to the other's starting spot. For example,
        // cups 0 and 2 trade places.
        if (Vector3.Distance(containers[con2].transform.position, pos2.position) == 0)
        {
            pos1.position = conpos2.position;
            pos2.position = conpos1.position;
        }
        yield return new WaitForSeconds(0.5f);
        if (Move == false) yield break;
        Move = false;
        i++;
        Stop = true;
    }
    public void StartGame()
    {
        
        foreach (GameObject stakan in containers)
        {
            // Lowers every cup by 0.5 to cover the coin; a clicked cup rises by the same amount.
            stakan.transform.Translate(new Vector3(0f, -0.5f, 0f));
        }
        Coin.SetActive(false);
        Count();
        GameObject.Find("Start").SetActive(false);
    }
    public void Restart()
    {
        // Reloading scene 0 resets every field, including i and hited.
        SceneManager.LoadScene(0);
    }
    public void Exit()
    {
        Application.Quit();
    }

}
