/*
 * Installs this subclass as the PureMVC facade singleton and maps the "StartupCommand"
 * notification to StartupCommand during controller setup.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class MyFacade : Facade
{
	public MyFacade() : base() {}
	public new static void Init()
	{
		Facade.m_instance = new MyFacade();
	}
	override protected void InitializeController()
	{
		base.InitializeController();
		
		RegisterCommand("StartupCommand",typeof(StartupCommand));
	}
}
