/*
 * A draggable food in the grocery game, spawned by GrocerySpawn at its own position. DropPoint
 * calls Hover to tell it whether the slot under it wants this food; on a correct drop it fills
 * that slot, reports to GroceryManager and destroys itself. On a wrong drop it slides away and
 * starts WaitAndDestroy, and going idle starts the same timer; touching or holding clears
 * canDestroy and stops the coroutine by name. canDestroy is checked again after each wait, so a
 * food that was picked up again is kept.
 */
using UnityEngine;
using System.Collections;

public class FoodItem : TouchItem
{
    public string foodName;
    public DropPoint dropPoint;
        
    public GroceryManager gameManager;
    
    public float originSpeed;
    public ParticleSystem particles;
    public float destroyTime;
    
    public AudioClip sparkleClip;
    public AudioClip wrongClip;
    public AudioClip touchClip;
    
    private Vector3 origin;
    private bool moveToOrigin;
    /// <summary>
    /// Set by the latest Hover call, so the last slot passed over decides whether OnDrop counts as
    /// correct.
    /// </summary>
    private bool correctDropPoint;
    private bool canDestroy;
    
    private void Start()
    {
        Setup();
    }
    
    private void Update()
    {
        if (moveToOrigin)
        {
            MoveToOrigin();
        }
        SlideAway();
    }
    
    /// <summary>
    /// Reports the food to the manager, which has a character say its name, then removes this
    /// object.
    /// </summary>
    public void StartSounds()
    {
        gameManager.PickedUpFruit(foodName);
    	Destroy(gameObject);
    }
    
    /// <summary>
    /// dropPoint changes only on a match, so after leaving a correct slot it still points there
    /// while correctDropPoint is false.
    /// </summary>
    public void Hover(bool _isOver, bool _isFoodType, DropPoint _dropPoint)
    {
        correctDropPoint = _isFoodType;
        if (correctDropPoint)
            dropPoint = _dropPoint;
        if (_isOver)
        {
            spriteTransform.localScale = Vector3.one;
        }
    }
    
    public override void OnTouch()
    {
        startSliding = false;
        // WaitAndDestroy is started by name, so stopping it by name halts a pending one.
        canDestroy = false;
        audio.PlayOneShot(touchClip);
        StopCoroutine("WaitAndDestroy");
    }
    
    public override void OnDrop() 
    {
        if (correctDropPoint)
        {
            // Fills the slot, shows this food's sprite in it and unlinks the food so the slot's
            // Update stops tracking an object that is about to be destroyed.
            dropPoint.isFilled = true;
            dropPoint.spriteRenderer.sprite = spriteRenderer.sprite;
            dropPoint.currentFood = null;
            StartSounds();
        }
        else
        {
            // The base sliding fields carry the food from where it was dropped toward a point 2
            // units right and 2 units up.
            startSliding = true;
            startPosition = transform.position;
            newPosition = transform.position + new Vector3(2,2,0);
            
            audio.PlayOneShot(wrongClip);
            canDestroy = true;
            Debug.Log("TESTING");
            StartCoroutine("WaitAndDestroy");
        }
    }
    
    public override void OnHold()
    {
        // Holding cancels both the return to origin and any pending removal.
        moveToOrigin = false;
        canDestroy = false;
        StopCoroutine("WaitAndDestroy");
        Shake();
    }
    
    public override void OnIdle()
    {
        // Going idle also schedules removal, so a food left alone disappears after destroyTime
        // plus one second unless it is touched again.
        spriteTransform.localScale = Vector3.one;
        canDestroy = true;
        StartCoroutine("WaitAndDestroy");
    }
    
    public void Setup(string _foodName, GroceryManager _gameManager, Vector3 _position)
    {
        foodName = _foodName;
        gameManager = _gameManager;
        transform.position = _position;
        origin = _position;
        spriteRenderer.sprite = SpriteLoader.GetSprite("GroceryFood/Full/", foodName);
        base.Setup();
    }
    
    /// <summary>
    /// After destroyTime it hides the sprite, disables the collider and plays the sparkle sound and
    /// particles; one second later it destroys the object. Both waits re-check canDestroy, so a
    /// touch or hold in between keeps the object.
    /// </summary>
    private IEnumerator WaitAndDestroy()
    {
        Debug.Log("Can Destroy: " + canDestroy);
        if (canDestroy)
        {
            yield return new WaitForSeconds(destroyTime);
            
            if (canDestroy)
            {
                spriteRenderer.enabled = false;
                collider2D.enabled = false;
                
                if (audio != null)
                {
                    audio.PlayOneShot(sparkleClip);
                }
                if (particles != null)
                {
                    particles.gameObject.SetActive(true);
                    particles.Play();
                }
            }
            
            yield return new WaitForSeconds(1f);
            
            if (canDestroy)
                Destroy(gameObject);
        }
    }
    
    private IEnumerator WaitAndMove()
    {
        yield return new WaitForSeconds(3);
        moveToOrigin = true;
    }
    
    /// <summary>
    /// Lerp with factor deltaTime*originSpeed closes a fixed share of the remaining gap each frame:
    /// originSpeed 5 at 60 fps closes about 8% per frame, so the food eases in, and CheckDistance
    /// destroys it once it is within 2 units.
    /// </summary>
    private void MoveToOrigin()
    {
        Vector3 pos = transform.position;
        transform.position = new Vector3(Mathf.Lerp(pos.x, origin.x, Time.deltaTime*originSpeed),
                    Mathf.Lerp(pos.y, origin.y, Time.deltaTime*originSpeed), transform.position.z);
        CheckDistance();
    }
    
    private void CheckDistance()
    {
        if (Vector3.Distance(transform.position, origin) < 2f)
        {
            Destroy(gameObject);
        }
    }
}
