namespace RENRIRA.Web45.Code.Entity {
  using System.Linq;
  using Mindscape.LightSpeed;
  using Mindscape.LightSpeed.Linq;
  using System.CodeDom.Compiler;
  
  

  
[GeneratedCode("LightSpeedModelGenerator", "1.0.0.0")]
  public class StoreModelsUnitOfWork : Mindscape.LightSpeed.UnitOfWork
  {
  
    public StoreModelsUnitOfWork()
    {
    }

    public IQueryable<dbEmployee> dbEmployees
    {
      get
      {
        return this.Query<dbEmployee>();
      }
    }
    
    
    public IQueryable<dbTimeList> dbTimeLists
    {
      get
      {
        return this.Query<dbTimeList>();
      }
    }
    
    
    public IQueryable<dbCompany> dbCompanies
    {
      get
      {
        return this.Query<dbCompany>();
      }
    }
    
    
    public IQueryable<dbDept> dbDepts
    {
      get
      {
        return this.Query<dbDept>();
      }
    }
    
    
    public IQueryable<dbLog> dbLogs
    {
      get
      {
        return this.Query<dbLog>();
      }
    }
    
    
    public IQueryable<dbMail> dbMails
    {
      get
      {
        return this.Query<dbMail>();
      }
    }
    
    
    public IQueryable<dbRole> dbRoles
    {
      get
      {
        return this.Query<dbRole>();
      }
    }
    
    
    public IQueryable<dbRegister> dbRegisters
    {
      get
      {
        return this.Query<dbRegister>();
      }
    }
  }
}
